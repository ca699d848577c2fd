using UnityEngine;

/// <summary>
/// Whether the player's taps are taken.
/// </summary>
public class InputCtrl : MonoBehaviour {
	public bool isBlocked;
	
	public void Unblock() {
		isBlocked = false;
	}
}
