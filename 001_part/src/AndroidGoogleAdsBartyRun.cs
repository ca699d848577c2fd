/*
 * Sets up a singleton ad controller with banner and interstitial unit IDs, targeting options and
 * event listeners, then creates two banners unless the "noAds" preference equals 1. Banners are
 * tied to UI containers: banner1 (upper right) goes with the menu container, and banner2 (lower
 * center) goes with the pause or game-over container. Each banner is created at most once per
 * component. The show, hide and destroy methods null-check their banner, so they do nothing before
 * creation or after destruction.
 */
using UnityEngine;
using System.Collections;
public class AndroidGoogleAdsBartyRun : MonoBehaviour
{
	// ----------------------------------------
	//if Use Constant Ads
	private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/1111111111";
	GoogleMobileAdBanner banner1;
	GoogleMobileAdBanner banner2;
	//Interstisials - variables
	private bool IsInterstisialsAdReady;
	/// <summary>
	/// Read once in Start; a missing key yields 0, so ads stay on unless the value is exactly 1.
	/// </summary>
	int noAds;
	/// <summary>
	/// These flags are never reset, so a banner that was destroyed is not recreated by its Create
	/// method.
	/// </summary>
	bool hasCreatedTR = false;
	bool hasCreatedSB = false;
	//Containers
	public GameObject menuContianer;
	public GameObject pauseContainer;
	public GameObject gameOverContainer;
	private bool isFirstTime = true;
	/*AdMob Components*/
	void Start()
	{
		//Init Plugin with banners
		SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
		
		//setupping interstisials
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
		
		//Optional
		//Additional Targeting Options
		SA_Singleton<AndroidAdMobController>.instance.SetGender(GoogleGenger.Male);
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword("game");
		SA_Singleton<AndroidAdMobController>.instance.SetBirthday(1989, AndroidMonth.MARCH, 18);
		SA_Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(false);
		
		//Some Useful Calbacks avaiable on Android platform
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed", OnInterstisialClosed);
		
		//In App Call back on Google Android platform
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_ad_purchase_request", OnInAppRequest);
		noAds = PlayerPrefs.GetInt("noAds");
		if(noAds != 1) {
			CreateBannerTopRight();
			CreateBannerLowerCenter();
		}
	}
	
	/*Interstisials*/
	void StartInterstitialAd(){
		//Creates and show Interstitial ad right away
		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
	}
	
	void LoadInterstitialAd(){
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
	}
	
	void ShowInterstitialAd(){
		SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
	}
	
	/*Google Ads Banners - creation*/
	void CreateBannerTopRight(){
		if(!hasCreatedTR) {
			// If the menu is inactive at call time, the flag stays false, so a later call can
			// still create the banner.
			if(menuContianer.activeSelf) {
				hasCreatedTR = true;
				banner1 = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner( TextAnchor.UpperRight , GADBannerSize.BANNER );
			}
		}
	}
	void CreateBannerLowerCenter(){
		if(!hasCreatedSB) {
			if(pauseContainer.activeSelf || gameOverContainer.activeSelf) {
				hasCreatedSB = true;
				banner2 = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner( TextAnchor.LowerCenter , GADBannerSize.BANNER );
				// banner2 starts without auto-showing, so it appears only when B2Show runs.
				banner2.ShowOnLoad = false;
			}
		}
	}
	
	void ChangePostUpperLeft(){
		if(banner1 != null)
		banner1.SetBannerPosition(TextAnchor.UpperLeft);
	}
	
	void ChangePostUpperRight(){
		if(banner1 != null)
		banner1.SetBannerPosition(TextAnchor.UpperRight);
	}
	
	void ChangePostLowerCenter(){
		if(banner1 != null)
		banner1.SetBannerPosition(TextAnchor.LowerCenter);
	}
	
	/*Google Ads Banners - methods*/
	void B2Hide() {
		if(banner2 != null) {
			banner2.Hide();
			banner2.ShowOnLoad = false;
		}
	}
	void B1Hide() {
		if(banner1 != null) {
			banner1.Hide();
			// Clearing ShowOnLoad keeps the banner hidden when a pending load completes.
			banner1.ShowOnLoad = false;
		}
	}
	void B1Show() {
		if(noAds != 1) {
			if(banner1 != null) {
				// Showing also requires the matching container to be active, so a banner never
				// appears over the wrong screen.
				if(menuContianer.activeSelf) {	
					banner1.Show();
					banner1.ShowOnLoad = true;
				}
			}
		}
	}
	void B2Show() {
		if(noAds != 1) {
			if(banner2 != null) {
				if(pauseContainer.activeSelf || gameOverContainer.activeSelf) {
					banner2.Show();
					banner2.ShowOnLoad = true;
				}
			}
		}
	}
	void B2Refresh() {
		if(banner2 != null) {
			banner2.Refresh();
		}
	}

	void B1Destroy(){
		if(banner1 != null) {
			// The banner is hidden and its ShowOnLoad cleared before it is destroyed, and the
			// field is nulled so later calls are skipped.
			B1Hide();
			SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(banner1.id);
			banner1 = null;
		}
	}
	
	void B2Destroy(){
		if(banner2 != null) {
			B2Hide();
			SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(banner2.id);
			banner2 = null;
		}
		// Destroying banner2 also destroys banner1, so this single call removes both banners.
		if(banner1 != null) {
			B1Destroy();
		}
	}
	
	void FixedUpdate() {

	}
	void OnInterstisialsLoaded() {
		// Set when an interstitial finishes loading and cleared when one opens.
		IsInterstisialsAdReady = true;
	}
	
	void OnInterstisialsOpen() {
		IsInterstisialsAdReady = false;
	}	

	void OnInterstisialClosed() {
	}
	
	void OnInAppRequest(CEvent e){
		// The cast requires e.data to be a string; any other type throws InvalidCastException.
		string productId = (string) e.data;		
		AndroidNative.showMessage("In App Request", "In App Request for product Id: " + productId + " received");
		// Success is reported regardless of the product ID.
		SA_Singleton<AndroidAdMobController>.instance.RecordInAppResolution(GADInAppResolution.RESOLUTION_SUCCESS);
	}
	void halfInsterStitialAd() {
		// Random.Range with ints excludes the max, giving 0 to 99; the test i > 50 passes for 51
		// to 99, which is 49 of 100 values.
		int i = Random.Range(0, 100);
		if(i > 50) {
			if(noAds != 1 ) {
				ShowInterstitialAd();
			}
		}
	}
	
	#region WAIT
	IEnumerator Wait(float seconds){
		// The wait delays only this coroutine, and nothing runs after it.
		yield return new WaitForSeconds(seconds);
	}
	#endregion
	
}
