using UnityEngine;

/// <summary>
/// Tells the player what happened, through the plugin's native message.
/// </summary>
public class NotificationsBartyRun : MonoBehaviour {
	public void displayFeedback(string text) {
		AndroidNative.showMessage("Notice", text);
	}
}
