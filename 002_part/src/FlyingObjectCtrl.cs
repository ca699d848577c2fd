using UnityEngine;

/// <summary>
/// The points text that shows where a coin was picked.
/// </summary>
public class FlyingObjectCtrl : MonoBehaviour {
	public void Init(Vector3 pos) {
		transform.position = pos;
	}
}
