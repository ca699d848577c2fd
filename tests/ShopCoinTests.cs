/*
 * Drives the loaded game scene through Scene.Load and button presses to check the shop and coins.
 * The tests cover the shop carousel and the buttons it shows, gold-priced and store-paid purchases
 * recorded in PlayerPrefs, achievement reports at their counters' milestones, and coin pickup,
 * magnet pull and pool reset. Each test starts from Scene.Load, so preferences set afterwards are
 * read when the shop opens or the level reloads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopCoinTests
{
	static ArrowNext Arrow => GameScene.arrow.GetComponent<ArrowNext>();

	// The centred item of the shown list, and the button that stands for it.
	static string State()
	{
		// The first of the four scroll views that is active chooses which centerOnChild list holds
		// the items.
		GameObject list = Arrow.centerOnChild[Enumerable.Range(0, 4).First(i => Arrow.scollViews[i].activeSelf)];
		// The centred item is the child whose world x is closest to 0.
		Transform item = list.transform.Cast<Transform>().OrderBy(t => System.Math.Abs(t.position.x)).First();
		// Single fails the test unless exactly one of the three buttons is active.
		GameObject button = new[] { Arrow.upgradeButton, Arrow.upgradedButton, Arrow.purchasedButton }.Single(b => b.activeSelf);
		return item.gameObject.name + " " + button.name;
	}

	static void Press(string button, int times = 1)
	{
		for (int i = 0; i < times; i++) Scene.Press(button, 0.1f);
	}

	[Fact]
	public void CarouselSetsTheButtonsForTheCentredItemAndStopsAtTheEnds()
	{
		Scene.Load(1);
		PlayerPrefs.SetInt("coinDbler", 1);
		PlayerPrefs.SetInt("healthLvl", 3);
		PlayerPrefs.SetInt("powerDurationLvl", 5);
		PlayerPrefs.SetInt("magnetLvl", 1);
		Press("Shop");
		// Prev from the opening item stays on the first item, noAds, which shows the carousel
		// stops at that end.
		Press("Prev");
		Assert.Equal("noAds UpgradeButton", State());
		Press("Next");
		Assert.Equal("coinDbler PurchasedButton", State());
		Press("Next", 6);
		Assert.Equal("goldMountain UpgradeButton", State());
		Press("SecondButton");
		Assert.Equal("healthLvl UpgradedButton", State());
		Press("Next");
		Assert.Equal("powerDurationLvl UpgradeButton", State());
		Press("ThirdButton");
		Press("Next");
		Assert.Equal("magnetLvl UpgradedButton", State());
		// Two more Nexts after magnetLvl stop on comingSoon, the last item.
		Press("Next", 2);
		Assert.Equal("comingSoon UpgradedButton", State());
		Press("FourthButton");
		Assert.Equal("devilFruits UpgradeButton", State());
		Press("GoToShopGold");
		Assert.Equal("goldBag UpgradeButton", State());
		Press("GoToShopDevilsFruit");
		Assert.Equal("devilFruits UpgradeButton", State());
		Assert.True(Arrow.invis[3].activeSelf && !Arrow.invis[0].activeSelf);
	}

	[Fact]
	public void BuyTakesThePriceOrOpensTheNoGoldDialog()
	{
		Scene.Load(1);
		PlayerPrefs.SetInt("CurrentGold", 1000);
		Press("Shop");
		Press("SecondButton");
		Press("Buy");
		// The first health level costs 100: 1000 minus 900.
		Assert.Equal(900, PlayerPrefs.GetInt("CurrentGold"));
		Assert.Equal(1, PlayerPrefs.GetInt("healthLvl"));
		Assert.Contains("Notice: Upgrade successful", Debug.messages);
		PlayerPrefs.SetInt("CurrentGold", 50);
		Press("Buy");
		Assert.Equal(50, PlayerPrefs.GetInt("CurrentGold"));
		Assert.Equal(1, PlayerPrefs.GetInt("healthLvl"));
		// With 50 gold, the purchase changes nothing and opens the NoMoney panel over the Shop.
		Assert.Equal("NoMoney,Shop", Scene.Active);
		Press("NoMoneyBack");

		PlayerPrefs.SetInt("CurrentGold", 1000);
		Press("FourthButton");
		Press("Buy");
		// A devil-fruit purchase costs 50 and gives 5 fruits. The next item, bouncy banana, costs
		// 400 (950 to 550).
		Assert.Equal(950, PlayerPrefs.GetInt("CurrentGold"));
		Assert.Equal(5, PlayerPrefs.GetInt("devilFruits"));
		Press("Next");
		Press("Buy");
		Assert.Equal(550, PlayerPrefs.GetInt("CurrentGold"));
		Assert.Equal(1, PlayerPrefs.GetInt("bouncyBananaLvl"));
		Assert.Contains("Notice: Bounce enabled", Debug.messages);

		Press("firstButton");
		// A no-ads purchase marked as paid in the store sets the flag and leaves the gold
		// unchanged.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.MarkPaid(GameBillingManagerExample.NO_ADS);
		Press("Buy");
		Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
		Assert.Equal(550, PlayerPrefs.GetInt("CurrentGold"));
	}

	[Fact]
	public void AchievementsAreReportedAtTheirMilestones()
	{
		Scene.Load(0);
		// Bananas and gold are each set one short of the point the later steps push them to. The
		// play count triggers only the novice runner achievement on reload.
		PlayerPrefs.SetInt("TotalBananaEatenCount", 99);
		PlayerPrefs.SetInt("GoldTaken", 99);
		PlayerPrefs.SetInt("TotalPlayCount", 2);
		Engine.LoadLevel(1);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "achievement_novice_runner" }, GooglePlayManager.achievements);
		GameScene.controller.GetComponent<AchievementCtrl>().AddBananaEatenCount();
		Scene.Ctrl.goldCount = 1;
		Engine.Frame();
		Assert.Contains("achievement_banana", GooglePlayManager.achievements);
		Assert.Contains("achievement_treasure_hunter", GooglePlayManager.achievements);
	}

	[Fact]
	public void CoinIsPulledByTheMagnetCountedWhenTouchedAndPutBackOnDespawn()
	{
		Scene.Load(1);
		Transform coin = GameObject.FindGameObjectWithTag("coin").transform;
		GameScene.player.GetComponent<BartyPowerUpCtrl>().isCoinMagnetOn = true;
		GameScene.player.transform.position = new Vector3(-5, 1, 0);
		Engine.Run(0.2f);
		// The magnet pulls the coin toward the player while the player is away from it.
		Assert.Equal(6, coin.position.x);
		GameScene.player.transform.position = new Vector3(0, 1, 0);
		Engine.Run(0.1f);
		Assert.Equal(4.5f, coin.position.x, 3);

		GameScene.player.GetComponent<BartyPowerUpCtrl>().isCoinMagnetOn = false;
		GameScene.player.transform.position = coin.position;
		Engine.Run(0.06f);
		Assert.Equal(1, Scene.Ctrl.goldCount);
		// Picking up the coin counts one gold and places the flying object and the sprite effect
		// at the coin's position.
		Assert.Equal(coin.position.x, Object.FindObjectOfType<FlyingObjectCtrl>().transform.position.x, 1);
		Assert.Equal(coin.position, Object.FindObjectOfType<SpriteRenderer>().transform.position);

		var pool = new PathologicalGames.SpawnPool("Coins");
		Transform group = pool.Spawn(coin.parent, new Vector3(30, 1, 0), Quaternion.identity);
		Engine.Frame();
		Vector3 start = group.GetChild(0).position;
		group.position = new Vector3(20, 1, 0);
		group.GetChild(0).position = new Vector3(25, 3, 0);
		// Despawning puts the group back at its spawn point (30, 1, 0) and its child back where it
		// stood one frame after spawning.
		pool.Despawn(group);
		Assert.Equal(new Vector3(30, 1, 0), group.position);
		Assert.Equal(start, group.GetChild(0).position);
	}
}
