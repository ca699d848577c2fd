using UnityEngine;

/// <summary>
/// Hands achievements, the high score, views, button events and the rating prompt on to the play
/// services.
/// </summary>
public class GooglePlayCtrl : MonoBehaviour {
	public string leaderBoardId = "leaderboard_high_score";
	
	public void reportCustomAchievement(string achievementId) {
		GooglePlayManager.ReportAchievement(achievementId);
	}
	
	public void LeaderBoardSubmit() {
		GooglePlayManager.SubmitScore(leaderBoardId, PlayerPrefs.GetInt("HighScore"));
	}
	
	public void SendView(string screen) {
		GoogleAnalytics.LogScreen(screen);
	}
	
	public void SendButtonEvent(string buttonName) {
		GoogleAnalytics.LogEvent("Button", buttonName);
	}
	
	public void RateDialogPopUp() {
		AndroidRateUsPopUp.Show();
	}
}
