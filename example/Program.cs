// The host's part, as Unity's would be: builds the game scene in code, registers it as level 1,
// plays it and presses the buttons that the command line names. Nothing is drawn: after each press
// it prints what is on screen.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the level and holds the objects that Press and Show reach, so Build has to have run,
/// through a level load, before either of them is called.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Build sets these each time level 1 loads, so after a reload they point at the new objects
	/// and no longer at the destroyed ones.
	/// </summary>
	public static GameObject controller, arrow, adMob, googlePlay, googleIAP, player, pirate, uiRoot, shop;
	/// <summary>
	/// Show walks these in this order and prints those whose own active flag is on.
	/// </summary>
	public static GameObject[] panels;

	/// <summary>
	/// x and y are world coordinates because the position is set after parenting, and the transform
	/// then keeps only the offset from the parent. For example, BartyBody at (0, 1) under Barty at
	/// (0, 1) ends with a local position of zero.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
	{
		var g = new GameObject(name) { tag = tag };
		// A null or destroyed parent leaves the object at the root.
		if (parent) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static BoxCollider Box(GameObject g, float w, float h, bool trigger = false)
	{
		var b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 1);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// uiRoot has to be set first, since every panel goes under it, and Build does so before its
	/// first Panel call.
	/// </summary>
	static GameObject Panel(string name)
	{
		GameObject g = Obj(name, uiRoot);
		g.AddComponent<AudioSource>();
		g.AddComponent<TweenScale>();
		return g;
	}

	static GameObject Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>().gameObject;
	}

	/// <summary>
	/// The tween's finish is aimed at the named method on the controller, so the controller has to
	/// exist before this is called. The object starts switched off.
	/// </summary>
	static GameObject Fade(string name, string call)
	{
		GameObject g = Obj(name, uiRoot);
		TweenAlpha t = g.AddComponent<TweenAlpha>();
		t.eventReceiver = controller;
		t.callWhenFinished = call;
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Order matters here. The controller and uiRoot are made before any panel or fade that points
	/// at them, and googlePlay and googleIAP are made before BuildShop hands them to the shop's
	/// ArrowNext.
	/// </summary>
	public static void Build()
	{
		var cam = Obj("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();

		controller = Obj("GameController", null, "GameController");
		controller.AddComponent<GameCtrl>();
		AchievementCtrl achievements = controller.AddComponent<AchievementCtrl>();
		ButtonsCtrl buttons = controller.AddComponent<ButtonsCtrl>();
		controller.AddComponent<AudioSource>();
		Obj("BgGameOverSound", controller).AddComponent<AudioSource>();

		uiRoot = Obj("UI Root");
		uiRoot.AddComponent<UIRootCtrl>();
		uiRoot.AddComponent<AudioSource>();
		buttons.mainMenuContainer = Panel("MainMenu");
		buttons.mainMenuContainer.AddComponent<Animator>();
		Box(Obj("PlayButton", buttons.mainMenuContainer), 1, 1);
		buttons.gameUIContainer = Panel("GameUI");
		buttons.pauseButton = Obj("PauseButton", buttons.gameUIContainer);
		buttons.socialMediaContainer = Panel("SocialMedia");
		Obj("Icons", buttons.socialMediaContainer).AddComponent<TweenAlpha>();
		buttons.settingContainer = Panel("Settings");
		buttons.creditsContainer = Panel("Credits");
		buttons.pauseContainer = Panel("Pause");
		buttons.scorePauseLabel = Label("ScorePause", buttons.pauseContainer);
		buttons.goldPauseLabel = Label("GoldPause", buttons.pauseContainer);
		buttons.pauseLabel = Label("PauseLabel", buttons.pauseContainer);
		buttons.gameOverContainer = Panel("GameOver");
		buttons.scoreLabel = Label("Score", buttons.gameOverContainer);
		buttons.highScoreLabel = Label("HighScore", buttons.gameOverContainer);
		buttons.reviveContainer = Panel("Revive");
		// The free revive button starts hidden inside the revive panel.
		Obj("FreeReviveButton", buttons.reviveContainer).SetActive(false);
		buttons.noMoneyContainer = Panel("NoMoney");
		shop = buttons.shopContainer = Panel("Shop");
		buttons.currentGoldLabel = Label("CurrentGold", shop);
		buttons.currentGemLabel = Label("CurrentGem", shop);
		buttons.loadingFadeIn = Fade("LoadingFadeIn", "CanLoadScreen");
		buttons.playLoadingFadeIn = Fade("PlayLoadingFadeIn", "CanLoadPlayScreen");
		buttons.menuBGM = new AudioClip("menuBGM");
		buttons.gameBGM = new AudioClip("gameBGM");
		buttons.gameoverBGM = new AudioClip("gameoverBGM");
		panels = new[] { buttons.mainMenuContainer, buttons.gameUIContainer, buttons.socialMediaContainer, buttons.settingContainer,
			buttons.creditsContainer, buttons.pauseContainer, buttons.gameOverContainer, buttons.reviveContainer, buttons.noMoneyContainer, shop };

		googlePlay = Obj("GooglePlay");
		googlePlay.AddComponent<GooglePlayCtrl>();
		// DialogPopUpNoGold sends NoMoney to buttonsCtrl, so pointing it at the controller brings
		// that message to ButtonsCtrl.
		googlePlay.AddComponent<NotificationsBartyRun>().buttonsCtrl = controller;
		// One GooglePlay object serves both as the achievements' play service and as the buttons'
		// play-services control.
		achievements.playService = buttons.googlePlayCtrl = googlePlay;
		adMob = Obj("AdMob");
		AndroidGoogleAdsBartyRun ads = adMob.AddComponent<AndroidGoogleAdsBartyRun>();
		// FullScreenAdsCtrl sends LoadInterstitialAd and ShowInterstitialAd to its own object, so
		// it sits on the same object as AndroidGoogleAdsBartyRun.
		adMob.AddComponent<FullScreenAdsCtrl>();
		ads.menuContianer = buttons.mainMenuContainer;
		ads.pauseContainer = buttons.pauseContainer;
		ads.gameOverContainer = buttons.gameOverContainer;
		buttons.adMobCtrl = adMob;
		googleIAP = Obj("GoogleIAP");
		googleIAP.AddComponent<GoogleIAPCtrl>();
		buttons.inputCtrl = Obj("Input");
		buttons.inputCtrl.AddComponent<InputCtrl>();
		buttons.tutorialCtrl = Obj("Tutorial");
		TutorialCtrl tutorial = buttons.tutorialCtrl.AddComponent<TutorialCtrl>();
		tutorial.bartyTut = Obj("BartyTut", buttons.tutorialCtrl);
		tutorial.bartyTut.SetActive(false);

		// BuildShop reads googleIAP and googlePlay, and both calls fill in the ButtonsCtrl made
		// above, so they come last.
		BuildShop(buttons);
		BuildLevel(buttons);
	}

	static void BuildShop(ButtonsCtrl buttons)
	{
		GameObject shopPanel = Obj("ShopPanel", shop);
		shopPanel.AddComponent<AudioSource>();
		arrow = buttons.arrow = Obj("Arrow", shopPanel);
		ArrowNext arrowNext = arrow.AddComponent<ArrowNext>();
		arrowNext.googleIAPCtrl = googleIAP;
		arrowNext.notificationCtrl = googlePlay;
		arrowNext.upgradeButton = Obj("UpgradeButton", shopPanel);
		arrowNext.upgradedButton = Obj("UpgradedButton", shopPanel);
		arrowNext.purchasedButton = Obj("PurchasedButton", shopPanel);
		// Each entry holds a type, a level name and a cost, split at the colons. For example,
		// "magnet:magnetLvl:500" gives a ShopItemsCtrl on an object named magnetLvl, with itemType
		// magnet and cost 500. There is one row per tab, four in all.
		string[][] tabs = {
			new[] { "moneyItem:noAds:0", "moneyItem:coinDbler:0", "moneyItem:goldPack:0", "moneyItem:goldBag:0", "moneyItem:goldChest:0", "moneyItem:goldMountain:0" },
			new[] { "health:healthLvl:100", "powerDuration:powerDurationLvl:200", "powerRate:powerRateLvl:300" },
			new[] { "lunchBox:lunchBoxLvl:150", "magnet:magnetLvl:500", "comingSoon:comingSoon:0" },
			new[] { "devilFruits:devilFruits:50", "bouncyBanana:bouncyBananaLvl:400" } };
		// Tab i's button sends handlers[i] to the arrow.
		string[] handlers = { "firstButton", "SecondButton", "ThirdButton", "FourthButton" };
		arrowNext.scollViews = new GameObject[4];
		arrowNext.centerOnChild = new GameObject[4];
		arrowNext.invis = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject view = arrowNext.scollViews[i] = Obj("ScrollView" + i, shopPanel);
			UIScrollView scroll = view.AddComponent<UIScrollView>();
			scroll.panel = view.AddComponent<UIPanel>();
			GameObject list = arrowNext.centerOnChild[i] = Obj("List" + i, view);
			list.AddComponent<UICenterOnChild>().mScrollView = scroll;
			for (int k = 0; k < tabs[i].Length; k++)
			{
				string[] item = tabs[i][k].Split(':');
				// Items sit two units apart along x from the world origin, so the third item of a
				// tab is at x 4.
				ShopItemsCtrl s = Obj(item[1], list, "Untagged", 2 * k).AddComponent<ShopItemsCtrl>();
				s.itemType = item[0];
				s.levelName = item[1];
				// A cost that is not a whole number makes int.Parse throw.
				s.cost = int.Parse(item[2]);
			}
			arrowNext.invis[i] = Obj("Invis" + i, shopPanel);
			UIButtonMessage tab = Obj("Tab" + i, shopPanel).AddComponent<UIButtonMessage>();
			tab.target = arrow;
			tab.functionName = handlers[i];
			// Only the first tab's list and its Invis object start shown.
			view.SetActive(i == 0);
			arrowNext.invis[i].SetActive(i == 0);
		}
		// Tab0 and Tab3 exist by now, because the loop above made them.
		arrowNext.firstTab = shopPanel.transform.FindChild("Tab0").gameObject;
		arrowNext.fourthTab = shopPanel.transform.FindChild("Tab3").gameObject;
	}

	/// <summary>
	/// Lays the level out along x. The player is at 0 with the pirate 4 units behind, coins are at
	/// 6 to 8, a jump pad is at 14, spawners are at 24 and 34, the croc water is at 40 and the
	/// smoke is at 46. All of it stands on a ground box 120 wide centred at 50, so the ground
	/// reaches from -10 to 110.
	/// </summary>
	static void BuildLevel(ButtonsCtrl buttons)
	{
		player = buttons.player = Obj("Barty", null, "Player", 0, 1);
		// GameCtrl.FixedUpdate reads this body's x velocity to grow the run's distance and points.
		controller.GetComponent<GameCtrl>().player = player.AddComponent<Rigidbody>();
		player.AddComponent<PlayerCtrl>();
		player.AddComponent<BartyPowerUpCtrl>();
		Box(Obj("BartyBody", player, "Player", 0, 1), 1, 1);
		pirate = buttons.pirate = Obj("Pirate", null, "Pirate", -4, 1);
		pirate.AddComponent<Animator>();
		pirate.AddComponent<Rigidbody>();
		Box(pirate, 1, 1);

		GameObject ground = Obj("Ground", null, "ground", 50, -0.5f);
		ground.layer = 11;
		Box(ground, 120, 1);
		// As a prefab, the text object stays out of play until it is cloned. Components added
		// after Prefab still go onto it, so its clones carry them.
		GameObject ptText = Engine.Prefab(Obj("PointsText"));
		ptText.AddComponent<FlyingObjectCtrl>();
		ptText.AddComponent<TextMesh>();
		ptText.AddComponent<z_textCtrl>();
		GameObject coinFx = Engine.Prefab(Obj("CoinFX"));
		coinFx.AddComponent<SpriteRenderer>();
		GameObject coins = Obj("CoinGroup", null, "Untagged", 6, 1);
		coins.AddComponent<CoinGrpCtrl>();
		// Three trigger coins go at x 6, 7 and 8, under the group at 6.
		for (int i = 0; i < 3; i++)
		{
			GameObject coin = Obj("Coin", coins, "coin", 6 + i, 1);
			Box(coin, 0.5f, 0.5f, true);
			CoinCtrl c = coin.AddComponent<CoinCtrl>();
			c.ptText = ptText;
			c.coinFx = coinFx;
			c.getSFX = new AudioClip("coin");
		}
		GameObject pad = Obj("JumpPad", null, "Untagged", 14, 0.5f);
		Box(pad, 1, 0.5f, true);
		AddJumpCtrl jump = pad.AddComponent<AddJumpCtrl>();
		jump.jumpFX = Engine.Prefab(Obj("JumpFX"));
		jump.landSFX = new AudioClip("land");

		// Both spawners share this one elephant prefab.
		GameObject elephant = Engine.Prefab(Obj("Elephant", null, "elephant"));
		Box(elephant, 2, 2);
		Obj("Spawner", null, "Untagged", 24, 3).AddComponent<ModularSpawnEnemiesCtrl>().enemy = new[] { elephant };
		Obj("SpecialSpawner", null, "Untagged", 34, 3).AddComponent<ModularSpawnEnemiesSpecialCtrl>().enemy = new[] { elephant };
		GameObject croc = Obj("CrocWater", null, "Untagged", 40, 0.5f);
		Box(croc, 2, 1, true);
		// The crocodile's Animator goes on the Croc object itself, reached back through
		// gameObject.
		Obj("Croc", croc, "Untagged", 40, 0.5f).AddComponent<CrocCtrl>().gameObject.AddComponent<Animator>();
		GameObject smoke = Obj("Smoke", null, "Untagged", 46, 3);
		smoke.AddComponent<smokeRotateCtrl>();
		Obj("Particles", smoke).AddComponent<ParticleSystem>();
	}

	/// <summary>Sends a button's message as the scene's button would: to ButtonsCtrl, else to the shop's ArrowNext; "Back" is the back key.</summary>
	public static void Press(string button)
	{
		// GetMethod without binding flags finds only public methods, so a name that ButtonsCtrl
		// has only as a non-public method goes to the arrow instead. While the shop is hidden the
		// arrow is inactive, and a message to it is dropped without even the missing-receiver
		// error.
		if (button == "Back") Input.PressKey(KeyCode.Escape);
		else if (typeof(ButtonsCtrl).GetMethod(button) != null) controller.SendMessage(button);
		else arrow.SendMessage(button);
	}

	/// <summary>
	/// A panel counts as shown by its own flag alone. Labels come through GetComponentsInChildren,
	/// which skips children that are switched off, so the labels inside a hidden panel are left
	/// out. If the scene has no active AdMob controller, reading instance makes one on a new
	/// object.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("  panels: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
		Console.WriteLine("  labels: " + string.Join(", ", uiRoot.GetComponentsInChildren(typeof(UILabel)).Select(l => l.gameObject.name + " \"" + ((UILabel)l).text + "\"")));
		// Saved gold and the high score come from PlayerPrefs, while the run's gold is GameCtrl's
		// own count.
		Console.WriteLine("  gold: " + PlayerPrefs.GetInt("CurrentGold") + " (this run " + controller.GetComponent<GameCtrl>().goldCount + "), high score: " + PlayerPrefs.GetInt("HighScore"));
		Console.WriteLine("  banners: " + string.Join(", ", SA_Singleton<AndroidAdMobController>.instance.banners.Values.Where(b => b.IsVisible).Select(b => b.anchor)));
		Console.WriteLine("  player at " + player.transform.position);
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.RegisterLevel(1, GameScene.Build);
		// This is stored before the load so that it is already in the prefs when the scene's
		// scripts start.
		PlayerPrefs.SetInt("mainMenu", 1);
		// Build runs inside this call, but no Start runs until the first frame.
		Engine.LoadLevel(1);
		// Two seconds of frames run, so the active scripts have started, and whatever falls due
		// within that time has run, before the first print.
		Engine.Run(2);
		Console.WriteLine("== start");
		GameScene.Show();
		// Each command-line word is one press, followed by two seconds of frames and a print.
		foreach (string button in args)
		{
			GameScene.Press(button);
			Engine.Run(2);
			Console.WriteLine("== " + button);
			GameScene.Show();
			// Once the game has quit, the remaining words are not pressed.
			if (Engine.hasQuit) { Console.WriteLine("== the game quit"); break; }
		}
	}
}
