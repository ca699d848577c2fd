using UnityEngine;

/// <summary>
/// The interface's root: plays the click sound.
/// </summary>
public class UIRootCtrl : MonoBehaviour {
	public void PlayAudio() {
		((AudioSource)GetComponent(typeof(AudioSource))).Play();
	}
}
