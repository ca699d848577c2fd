/*
 * Checks the game's ad and billing glue through the scene harness: which banners show on each
 * screen, when a full-screen ad is cached, shown or withheld, how an in-app request from an ad is
 * answered, and how the store restores and grants products. Every test loads a level, drives it by
 * button presses, SendMessage calls or a dispatched event, and reads the outcome from PlayerPrefs,
 * the ad singleton's banners and counters, and the debug log.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Store = GameBillingManagerExample;

public class AdsBillingTests
{
	static AndroidAdMobController Ads => SA_Singleton<AndroidAdMobController>.instance;
	/// <summary>
	/// Anchors of the visible banners, joined by commas in the dictionary's order; an empty string
	/// means none is shown.
	/// </summary>
	static string Banners => string.Join(",", Ads.banners.Values.Where(b => b.IsVisible).Select(b => b.anchor));

	[Fact]
	public void BannersFollowTheScreens()
	{
		// Level 1 opens on the menu with two banners, of which only the upper-right one is
		// visible; the shop swaps it for the upper-left one, and leaving the shop hides both.
		Scene.Load(1);
		Assert.Equal(2, Ads.banners.Count);
		Assert.Equal("UpperRight", Banners);
		Scene.Press("Shop");
		Assert.Equal("UpperLeft", Banners);
		Scene.Press("ShopBack");
		Assert.Equal("", Banners);
		Scene.Press("Play");
		Assert.Single(Ads.banners);
		// Starting a run leaves a single banner; the seed fixes the random draw made at game over,
		// where that banner shows at the lower centre.
		Random.InitState(1);
		Scene.Press("GameOver");
		Assert.Equal("LowerCenter", Banners);
		// A second request for the lower-centre banner reuses the existing one rather than adding
		// another.
		GameScene.adMob.SendMessage("CreateBannerLowerCenter");
		Assert.Single(Ads.banners);
		Scene.Press("Restart");
		Assert.Empty(Ads.banners);

		// With noAds set, reloading level 1 and running it for a second creates no banner at all.
		PlayerPrefs.SetInt("noAds", 1);
		Engine.LoadLevel(1);
		Engine.Run(1);
		Assert.Empty(Ads.banners);
	}

	[Fact]
	public void FullScreenAdIsCachedAndShownUnlessAdsAreOff()
	{
		Scene.Load(0);
		// The readiness flag is private, so it is read by reflection; loading level 0 leaves the
		// interstitial cached, and showing it clears the flag.
		FieldInfo ready = typeof(AndroidGoogleAdsBartyRun).GetField("IsInterstisialsAdReady", BindingFlags.NonPublic | BindingFlags.Instance);
		object script = GameScene.adMob.GetComponent<AndroidGoogleAdsBartyRun>();
		Assert.True((bool)ready.GetValue(script));
		GameScene.adMob.SendMessage("ShowCBGameOver");
		Assert.Equal(1, Ads.interstitialsShown);
		Assert.False((bool)ready.GetValue(script));
		// After recaching, the two seeds fix the draws of two halfInsterStitialAd calls; between
		// them exactly one ad shows, taking the count from 1 to 2.
		GameScene.adMob.SendMessage("CachePauseGameOver");
		foreach (int seed in new[] { 2, 3 })
		{
			Random.InitState(seed);
			GameScene.adMob.SendMessage("halfInsterStitialAd");
		}
		Assert.Equal(2, Ads.interstitialsShown);
		// The ad is cached again, yet with noAds set the menu call shows nothing and the count
		// stays at 2.
		GameScene.adMob.SendMessage("CachePauseGameOver");
		PlayerPrefs.SetInt("noAds", 1);
		GameScene.adMob.SendMessage("ShowCBMenu");
		Assert.Equal(2, Ads.interstitialsShown);
	}

	[Fact]
	public void InAppRequestFromAnAdIsShownAndRecorded()
	{
		Scene.Load(1);
		// An ad's purchase request is logged with its product id and answered with a success
		// resolution.
		Ads.dispatch("on_ad_purchase_request", "coin_doubler");
		Assert.Contains("In App Request: In App Request for product Id: coin_doubler received", Debug.messages);
		Assert.Equal(GADInAppResolution.RESOLUTION_SUCCESS, Ads.lastResolution);
	}

	[Fact]
	public void StoreStartRestoresOwnedProducts()
	{
		// The listed products count as already owned at start; restoring them adds the gold bag's
		// 5600 gold once and sets the boost, no-ads and doubler flags to 1.
		Scene.Load(1, Store.GOLD_BAG, Store.COINS_BOOST, Store.NO_ADS, Store.COIN_DOUBLER);
		Assert.True(Store.isInited);
		Assert.Equal(5600, PlayerPrefs.GetInt("CurrentGold"));
		Assert.Equal(1, PlayerPrefs.GetInt("coinsBoost"));
		Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
		Assert.Equal(1, PlayerPrefs.GetInt("coinDbler"));
	}

	[Fact]
	public void OnlyAPaidPurchaseGrantsItsProduct()
	{
		Scene.Load(1);
		// Without MarkPaid, none of the six buy calls grants gold or flags or logs a completed
		// purchase.
		foreach (string buy in new[] { "GoldPack", "GoldBag", "GoldChest", "GoldMountain", "RemoveAds", "CoinDbl" })
			GameScene.googleIAP.SendMessage(buy);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentGold") + PlayerPrefs.GetInt("noAds") + PlayerPrefs.GetInt("coinDbler"));
		Assert.DoesNotContain("Notice: Purchase completed", Debug.messages);

		// Each paid product adds its gold to the running total: 1200, then +5600 = 6800, +25000 =
		// 31800, +100000 = 131800; removing ads adds none but sets noAds. Afterwards the inventory
		// does not list GOLD_PACK as purchased.
		foreach ((string sku, string buy, int gold) in new[] { (Store.GOLD_PACK, "GoldPack", 1200), (Store.GOLD_BAG, "GoldBag", 6800),
			(Store.GOLD_CHEST, "GoldChest", 31800), (Store.GOLD_MOUNTAIN, "GoldMountain", 131800), (Store.NO_ADS, "RemoveAds", 131800) })
		{
			SA_Singleton<AndroidInAppPurchaseManager>.instance.MarkPaid(sku);
			GameScene.googleIAP.SendMessage(buy);
			Assert.Equal(gold, PlayerPrefs.GetInt("CurrentGold"));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
		Assert.Contains("Notice: Purchase completed", Debug.messages);
		Assert.False(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(Store.GOLD_PACK));
		// Buying COINS_ITEM straight through the store adds 100 more, taking 131800 to 131900.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.MarkPaid(Store.COINS_ITEM);
		Store.purchase(Store.COINS_ITEM);
		Assert.Equal(131900, PlayerPrefs.GetInt("CurrentGold"));
	}

	[Fact]
	public void NoGoldDialogOpensTheNoMoneyPanel()
	{
		Scene.Load(1);
		Scene.Press("Shop");
		// A no-gold dialog raised while in the shop opens the no-money panel over it, so both stay
		// active.
		GameScene.googlePlay.SendMessage("DialogPopUpNoGold");
		Assert.Equal("NoMoney,Shop", Scene.Active);
	}
}
