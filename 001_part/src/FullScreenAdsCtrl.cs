using UnityEngine;

/// <summary>
/// Beside AndroidGoogleAdsBartyRun: caches the full-screen ad and shows it at the screens that
/// ButtonsCtrl names, unless ads were bought off; and leaves the game on the back key.
/// </summary>
public class FullScreenAdsCtrl : MonoBehaviour {
	
	void CachePauseGameOver() {
		SendMessage("LoadInterstitialAd");
	}
	
	void ShowCB() {
		if(PlayerPrefs.GetInt("noAds") != 1) {
			SendMessage("ShowInterstitialAd");
		}
	}
	
	void ShowCBMenu() {
		ShowCB();
	}
	
	void ShowCBShopBack() {
		ShowCB();
	}
	
	void ShowCBCreditsBack() {
		ShowCB();
	}
	
	void ShowCBGameOver() {
		ShowCB();
	}
	
	void QuitIsPressed() {
		Application.Quit();
	}
}
