// Stand-in for the NGUI user interface package: labels, tweens, the centred scroll list and the
// button that sends its message. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>Runs from ResetToBeginning to the end over duration seconds while enabled; at the end it
/// stops and sends callWhenFinished to eventReceiver, where the scene wired one.</summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1, tweenFactor;
	public GameObject eventReceiver;
	public string callWhenFinished;

	public void ResetToBeginning() => tweenFactor = 0;
	public void PlayForward() => enabled = true;

	void Update()
	{
		tweenFactor = Mathf.Clamp(tweenFactor + Time.deltaTime / duration, 0, 1);
		if (tweenFactor < 1) return;
		enabled = false;
		if (eventReceiver) eventReceiver.SendMessage(callWhenFinished);
	}
}

public class TweenAlpha : UITweener { }
public class TweenScale : UITweener { }
public class TweenPosition : UITweener { }

/// <summary>A panel of the given size round its position.</summary>
public class UIPanel : MonoBehaviour
{
	public Vector2 size = new Vector2(4, 2);
	public Vector3[] worldCorners
	{
		get
		{
			Vector3 p = transform.position, h = new Vector3(size.x / 2, size.y / 2, 0);
			return new[] { p - h, p + new Vector3(-h.x, h.y, 0), p + h, p + new Vector3(h.x, -h.y, 0) };
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public UIPanel panel;
	public Vector3 currentMomentum;
	public float momentumAmount = 35;
}

/// <summary>Sits on the list whose children it centres.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public UIScrollView mScrollView;

	/// <summary>Moves the list so that the child stands at the panel's centre.</summary>
	public void CenterOn(Transform target)
	{
		Vector3[] c = mScrollView.panel.worldCorners;
		Vector3 center = (c[2] + c[0]) * 0.5f;
		transform.position = transform.position + new Vector3(center.x - target.position.x, center.y - target.position.y, 0);
		mScrollView.currentMomentum = Vector3.zero;
	}
}

/// <summary>The button: on a click it sends functionName to target.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	void OnClick() => target.SendMessage(functionName);
}
