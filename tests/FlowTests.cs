using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void StartsOnTheMenuOrStraightIntoARunByTheFlag()
	{
		// Level 1 shows the menu with the run stopped (pauseSpeed 0) and logs the Menu screen.
		Scene.Load(1);
		Assert.Equal("MainMenu,SocialMedia", Scene.Active);
		Assert.Equal(0, Scene.Ctrl.pauseSpeed);
		Assert.Equal("Menu", GoogleAnalytics.screens.Last());

		// Level 0 goes straight into a run: the player moves right, the pirate's play flag is set
		// and the play count becomes 1.
		Scene.Load(0);
		Assert.Equal("GameUI", Scene.Active);
		Assert.Equal(1, Scene.Ctrl.pauseSpeed);
		Assert.True(GameScene.player.GetComponent<Rigidbody>().velocity.x > 0);
		Assert.True(GameScene.pirate.GetComponent<Animator>().GetBool("play"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalPlayCount"));
		Assert.False(Object.FindObjectOfType<TutorialCtrl>().bartyTut.activeSelf);
		// The tutorial hint stays hidden until the run has gone on for 2.5 seconds.
		Engine.Run(2.5f);
		Assert.True(Object.FindObjectOfType<TutorialCtrl>().bartyTut.activeSelf);
	}

	[Fact]
	public void PlayStartsARunFromTheMenu()
	{
		Scene.Load(1);
		// Play starts the run over the menu; the menu container animates out with its collider
		// disabled so it can't be pressed again.
		Scene.Press("Play");
		Assert.Equal("MainMenu,GameUI", Scene.Active);
		Assert.True(Scene.Buttons.mainMenuContainer.GetComponent<Animator>().GetBool("playPressed"));
		Assert.False(Scene.Buttons.mainMenuContainer.GetComponentInChildren<BoxCollider>().enabled);
		Assert.Equal(1, Scene.Ctrl.diffFactor);
		Assert.True(GameScene.player.transform.position.x > 0);
		Assert.Equal("InGame", GoogleAnalytics.screens.Last());
		// After four seconds the tutorial has reached the bartying step.
		Engine.Run(4);
		Assert.Equal(TutState.bartying, Object.FindObjectOfType<TutorialCtrl>().tutState);
		Scene.Press("GameOver", 0);
		// The score label shows the rounded points, and the distance is saved truncated to a whole
		// number.
		Assert.True(Mathf.RoundToInt(Scene.Ctrl.points) > 0);
		Assert.Equal("Score : " + Mathf.RoundToInt(Scene.Ctrl.points), Scene.Label("Score"));
		Assert.Equal((int)Scene.Ctrl.dist, PlayerPrefs.GetInt("OverallDistTravelled"));
	}

	[Fact]
	public void PanelsOpenAndTheirBackButtonsReturnToTheMenu()
	{
		Scene.Load(1);
		// The Setting button opens the panel named Settings, whose back button is SettingsBack;
		// each back press returns to the menu with MoveIn set on its container.
		foreach (string panel in new[] { "Setting", "Credits", "Shop" })
		{
			Scene.Press(panel);
			Assert.Equal(panel == "Setting" ? "Settings" : panel, Scene.Active);
			Scene.Press(panel == "Setting" ? "SettingsBack" : panel + "Back", 1.5f);
			Assert.Equal("MainMenu,SocialMedia", Scene.Active);
			Assert.True(Scene.Buttons.mainMenuContainer.GetComponent<Animator>().GetBool("MoveIn"));
		}
		// The no-money panel opened from the menu hides MainMenu but keeps SocialMedia, and its
		// back button leaves only SocialMedia.
		Scene.Press("NoMoney");
		Assert.Equal("SocialMedia,NoMoney", Scene.Active);
		Scene.Press("NoMoneyBack");
		Assert.Equal("SocialMedia", Scene.Active);
	}

	[Fact]
	public void FreeReviveIsOfferedOnlyWithACachedVideoAndNoRewardYet()
	{
		Scene.Load(0);
		GameObject free = Scene.Buttons.reviveContainer.transform.FindChild("FreeReviveButton").gameObject;
		// Of the three cases only a cached video with no reward yet, (true, false), shows the free
		// revive button; each time ReviveBack returns to GameUI.
		foreach ((bool cached, bool rewarded) in new[] { (true, true), (false, false), (true, false) })
		{
			Scene.Ctrl.rewardVideoCached = cached;
			Scene.Ctrl.hasGetReward = rewarded;
			Scene.Press("RevivePanel");
			Assert.Equal(cached && !rewarded, free.activeSelf);
			Scene.Press("ReviveBack");
			Assert.Equal("GameUI", Scene.Active);
		}
		// A shop opened from the revive panel shows the fourth scroll view, and leaving it returns
		// to the revive panel rather than the menu.
		Scene.Press("RevivePanel");
		Scene.Press("Shop");
		Assert.True(GameScene.arrow.GetComponent<ArrowNext>().scollViews[3].activeSelf);
		Scene.Press("ShopBack");
		Assert.Equal("GameUI,Revive", Scene.Active);
	}

	[Fact]
	public void GameOverSavesTheRunAndPromptsRatingOnTheFourth()
	{
		Scene.Load(0);
		// Traced: 99.5 points round half to even to 100, a new high score that is also submitted
		// to the leaderboard; gold 120 + 35 taken = 155; the death count 3 becomes 4, and that
		// fourth death shows the rating prompt once.
		PlayerPrefs.SetInt("CurrentGold", 120);
		PlayerPrefs.SetInt("deathCount", 3);
		Scene.Ctrl.points = 99.5f;
		Scene.Ctrl.goldCount = 35;
		Scene.Press("GameOver", 1);
		Assert.Equal("GameOver", Scene.Active);
		Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(155, PlayerPrefs.GetInt("CurrentGold"));
		Assert.Equal(35, PlayerPrefs.GetInt("GoldTaken"));
		Assert.Equal(4, PlayerPrefs.GetInt("deathCount"));
		Assert.Equal(1, AndroidRateUsPopUp.shown);
		Assert.Equal(100, GooglePlayManager.scores["leaderboard_high_score"]);
		Assert.Equal("Score : 100", Scene.Label("Score"));
		Assert.Equal("HighScore : 100", Scene.Label("HighScore"));
		Assert.Contains("Notice: Congratulation! New High Score! 100", Debug.messages);
		// Restarting must not pay the run's gold a second time.
		Scene.Press("Restart");
		Assert.Equal(155, PlayerPrefs.GetInt("CurrentGold"));
	}

	[Fact]
	public void RestartAndMenuReloadTheLevelByTheFlag()
	{
		Scene.Load(0);
		GameObject first = GameScene.controller;
		// Going to the menu reloads the level; three seconds on, the first controller has been
		// destroyed, so it tests false.
		Scene.Press("GameOver");
		Scene.Press("menu", 3);
		Assert.False(first);
		Assert.Equal("MainMenu,SocialMedia", Scene.Active);
		// Restart clears the mainMenu flag, so the reloaded level starts a run.
		Scene.Press("Restart", 1.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("mainMenu"));
		Assert.Equal("GameUI", Scene.Active);

		// The restart script's Menu call on a fresh object also brings the menu back within two
		// seconds.
		new GameObject("restart").AddComponent<restart>().Menu();
		Engine.Run(2);
		Assert.Equal("MainMenu,SocialMedia", Scene.Active);
	}

	[Fact]
	public void PauseStopsTheRunAndResumeUnblocksInputAfterTheCountdown()
	{
		Scene.Load(0);
		// Pausing stops the player and the run, mutes the listener, blocks input, fills the pause
		// labels and leaves one lower-centre banner visible.
		Scene.Press("Pause");
		Assert.Equal("Pause", Scene.Active);
		Assert.Equal(0, Scene.Ctrl.pauseSpeed);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Object.FindObjectOfType<InputCtrl>().isBlocked);
		Assert.Equal(Vector3.zero, GameScene.player.GetComponent<Rigidbody>().velocity);
		Assert.Equal("Score : " + Mathf.RoundToInt(Scene.Ctrl.points), Scene.Label("ScorePause"));
		Assert.True(Scene.Ctrl.points > 5);
		Assert.Equal(Scene.Ctrl.goldCount.ToString(), Scene.Label("GoldPause"));
		Assert.Equal(TextAnchor.LowerCenter, SA_Singleton<AndroidAdMobController>.instance.banners.Values.Single(b => b.IsVisible).anchor);
		// One second after Resume no panel is active and the run moves again, but buttons stay
		// unclickable until a further 3.2 seconds have passed; then GameUI returns and input is
		// unblocked.
		Scene.Press("Resume", 1);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("", Scene.Active);
		Assert.Equal(1, Scene.Ctrl.pauseSpeed);
		Assert.False(Scene.Buttons.canClick);
		Engine.Run(3.2f);
		Assert.Equal("GameUI", Scene.Active);
		Assert.True(Scene.Buttons.canClick);
		Assert.False(Object.FindObjectOfType<InputCtrl>().isBlocked);
		Assert.True(GameScene.player.GetComponent<Rigidbody>().velocity.x > 0);
	}

	[Fact]
	public void BackKeyShowsTheAdAndQuits()
	{
		Scene.Load(1);
		// With an interstitial cached, the back key on the menu shows it and then quits; no
		// message sent on the way lacked a receiver.
		GameScene.adMob.SendMessage("CachePauseGameOver");
		Scene.Press("Back");
		Assert.Equal(1, SA_Singleton<AndroidAdMobController>.instance.interstitialsShown);
		Assert.True(Engine.hasQuit);
		Assert.DoesNotContain(Debug.messages, m => m.Contains("has no receiver"));
	}
}
