using UnityEngine;

/// <summary>
/// Tells the player what happened, through the plugin's native message, and opens ButtonsCtrl's
/// no-money panel when the gold is short.
/// </summary>
public class NotificationsBartyRun : MonoBehaviour {
	public GameObject buttonsCtrl;
	
	public void displayFeedback(string text) {
		AndroidNative.showMessage("Notice", text);
	}
	
	public void DialogPopUpNoGold() {
		buttonsCtrl.SendMessage("NoMoney");
	}
}
