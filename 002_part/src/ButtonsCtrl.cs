/*
 * Drives the menu and in-game UI panels: it switches containers on and off, replays their entry
 * tweens, swaps background music, and passes ad, analytics and tutorial requests by SendMessage to
 * other controller objects. Start reads the PlayerPrefs key "mainMenu" to decide whether the scene
 * opens straight into play or on the main menu. Restart and menu write that key before reloading
 * scene 1, so the choice carries across loads. lastContainerName remembers which panel Setting,
 * Credits, Shop and NoMoney hide, and which SettingsBack, ShopBack and CreditsBack bring back.
 * Save folds the run's results into PlayerPrefs at most once per scene, guarded by hasSaved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ButtonsCtrl : MonoBehaviour
{

	public GameObject adMobCtrl;

	public GameObject googlePlayCtrl;

	public GameObject inputCtrl;

	public GameObject player;

	public GameObject pirate;

	public GameObject tutorialCtrl;

	public GameObject creditsContainer;

	public GameObject socialMediaContainer;

	public GameObject gameUIContainer;

	public GameObject mainMenuContainer;

	public GameObject settingContainer;

	public GameObject pauseContainer;

	public GameObject gameOverContainer;

	public GameObject shopContainer;

	public GameObject reviveContainer;

	public GameObject noMoneyContainer;

	public GameObject pauseButton;

	public GameObject scoreLabel;

	public GameObject scorePauseLabel;

	public GameObject goldPauseLabel;

	public GameObject highScoreLabel;

	public GameObject pauseLabel;

	public GameObject currentGoldLabel;

	public GameObject currentGemLabel;

	public GameObject loadingFadeIn;

	public GameObject playLoadingFadeIn;

	public GameObject arrow;

	public AudioClip menuBGM;

	public AudioClip gameBGM;

	public AudioClip gameoverBGM;

	/// <summary>
	/// Restart, menu and the Resume countdown clear this; while it is false, every handler that
	/// checks it ignores the click.
	/// </summary>
	public bool canClick = true;

	private GameObject GameCtrller;

	private GameCtrl GameCtrl;

	private AchievementCtrl AchievementCtrl;

	private string lastContainerStr;

	/// <summary>
	/// Panel to return to from Setting, Credits, Shop and NoMoney. Start's menu branch sets it to
	/// the main menu, and RevivePanel and GameOver replace it. Those handlers dereference it, so
	/// one of these assignments must have happened first.
	/// </summary>
	private GameObject lastContainerName;

	/// <summary>
	/// Both async loads of scene 1 are held back from activating until CanLoadScreen or
	/// CanLoadPlayScreen is called.
	/// </summary>
	private AsyncOperation loadScene;

	private AsyncOperation playScene;

	/// <summary>
	/// Save sets this, and the shown callers skip Save once it is true. One run's gold, distance
	/// and banana counts are therefore added to the totals only once, even when GameOver and then
	/// Restart or menu both run.
	/// </summary>
	private bool hasSaved;

	public virtual IEnumerator Start()
	{
		GameCtrller = GameObject.FindGameObjectWithTag("GameController");
		GameCtrl = (GameCtrl)GameCtrller.GetComponent("GameCtrl");
		AchievementCtrl = (AchievementCtrl)GameCtrller.GetComponent("AchievementCtrl");
		// Start runs as a coroutine. A missing "mainMenu" key reads as 0, so a first launch takes
		// the in-game branch; the 1 written by menu opens the main menu.
		if (PlayerPrefs.GetInt("mainMenu") == 0)
		{
			GameCtrl.pauseSpeed = 1;
			player.SendMessage("startMove");
			((Animator)pirate.GetComponent(typeof(Animator))).SetBool("play", true);
			mainMenuContainer.SetActive(false);
			gameUIContainer.SetActive(true);
			socialMediaContainer.SetActive(false);
			GameCtrl.diffFactor = 1;
			audio.clip = gameBGM;
			audio.Play();
			StartCoroutine(TriggerBartyTut());
			StartCoroutine(HideScreen());
			googlePlayCtrl.SendMessage("SendView", "InGame");
			yield return new WaitForSeconds(1);
			adMobCtrl.SendMessage("CachePauseGameOver");
		}
		else if (PlayerPrefs.GetInt("mainMenu") != 0)
		{
			lastContainerName = mainMenuContainer;
			audio.clip = menuBGM;
			audio.Play();
			gameUIContainer.SetActive(false);
			socialMediaContainer.SetActive(false);
			StartCoroutine(DelayShowSocial(1.5f));
			googlePlayCtrl.SendMessage("SendView", "Menu");
			StartCoroutine(HideScreen());
		}
	}

	/// <summary>
	/// Unity also reports the Android back key as Escape. Quitting is left to the ad controller
	/// through ShowCBMenu and then QuitIsPressed; this class does not quit by itself.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			adMobCtrl.SendMessage("ShowCBMenu");
			adMobCtrl.SendMessage("QuitIsPressed");
		}
	}

	/// <summary>
	/// Waits one frame, then deactivates every overlay panel and unmutes through GameCtrl, so the
	/// scene begins with only the menu or game UI showing.
	/// </summary>
	public virtual IEnumerator HideScreen()
	{
		yield return null;
		pauseContainer.SetActive(false);
		settingContainer.SetActive(false);
		shopContainer.SetActive(false);
		gameOverContainer.SetActive(false);
		socialMediaContainer.SetActive(false);
		noMoneyContainer.SetActive(false);
		creditsContainer.SetActive(false);
		reviveContainer.SetActive(false);
		GameCtrl.UnMute();
	}

	public virtual IEnumerator DelayShowSocial(float time)
	{
		yield return new WaitForSeconds(time);
		// The social panel is shown and faded in only if play is not running (pauseSpeed is not 1)
		// and no settings, shop or credits panel is open when the delay ends. For example, opening
		// the shop within 1.5 s of Start leaves the social panel hidden.
		if (GameCtrl.pauseSpeed != 1 && (!settingContainer.active && (!shopContainer.active && !creditsContainer.active)))
		{
			socialMediaContainer.SetActive(true);
			TweenAlpha tweenSM = (TweenAlpha)socialMediaContainer.GetComponentInChildren(typeof(TweenAlpha));
			tweenSM.ResetToBeginning();
			tweenSM.PlayForward();
		}
	}

	/// <summary>
	/// Counts a play through AddPlayCount on this object, then starts the tutorial after about four
	/// seconds.
	/// </summary>
	public virtual IEnumerator TriggerBartyTut()
	{
		gameObject.SendMessage("AddPlayCount");
		yield return new WaitForSeconds(4);
		yield return typeof(WaitForEndOfFrame);
		tutorialCtrl.SendMessage("BartyTutorial");
	}

	public virtual IEnumerator MenuMoveOut()
	{
		yield return new WaitForSeconds(0.2f);
		((Animator)mainMenuContainer.GetComponent(typeof(Animator))).SetBool("playPressed", true);
	}

	/// <summary>
	/// Starts a run from the menu without reloading the scene. It mirrors Start's in-game branch,
	/// and MenuMoveOut then slides the menu away 0.2 s later.
	/// </summary>
	public virtual void Play()
	{
		if (canClick)
		{
			adMobCtrl.SendMessage("B1Destroy");
			googlePlayCtrl.SendMessage("SendView", "InGame");
			adMobCtrl.SendMessage("CachePauseGameOver");
			GameCtrl.pauseSpeed = 1;
			GameCtrl.diffFactor = 1;
			player.SendMessage("startMove");
			((Animator)pirate.GetComponent(typeof(Animator))).SetBool("play", true);
			StartCoroutine(MenuMoveOut());
			gameUIContainer.SetActive(true);
			socialMediaContainer.SetActive(false);
			StartCoroutine(TriggerBartyTut());
			audio.Stop();
			audio.clip = gameBGM;
			audio.Play();
			// Disabling every BoxCollider under the menu keeps its buttons from being hit while it
			// animates away.
			Component[] mainMenuContainerComps = mainMenuContainer.GetComponentsInChildren(typeof(BoxCollider));
			foreach (BoxCollider mainMenuContainerComp in mainMenuContainerComps)
			{
				mainMenuContainerComp.enabled = false;
			}
		}
	}

	/// <summary>
	/// Replays a panel's entry animation. The first TweenScale, TweenAlpha and TweenPosition found
	/// under the container are each restarted if present. The first child AudioSource is then
	/// played without a null check, so every panel passed here needs one.
	/// </summary>
	public virtual void ContainerReset(GameObject container)
	{
		TweenScale tweenS = (TweenScale)container.GetComponentInChildren(typeof(TweenScale));
		if (tweenS)
		{
			tweenS.ResetToBeginning();
			tweenS.PlayForward();
		}
		TweenAlpha tweenA = (TweenAlpha)container.GetComponentInChildren(typeof(TweenAlpha));
		if (tweenA)
		{
			tweenA.ResetToBeginning();
			tweenA.PlayForward();
		}
		TweenPosition tweenP = (TweenPosition)container.GetComponentInChildren(typeof(TweenPosition));
		if (tweenP)
		{
			tweenP.ResetToBeginning();
			tweenP.PlayForward();
		}
		((AudioSource)container.GetComponentInChildren(typeof(AudioSource))).Play();
	}

	public virtual void Setting()
	{
		if (canClick)
		{
			lastContainerName.SetActive(false);
			socialMediaContainer.SetActive(false);
			settingContainer.SetActive(true);
			ContainerReset(settingContainer);
		}
	}

	public virtual void Credits()
	{
		if (canClick)
		{
			lastContainerName.SetActive(false);
			socialMediaContainer.SetActive(false);
			creditsContainer.SetActive(true);
			ContainerReset(creditsContainer);
			adMobCtrl.SendMessage("B1Hide");
		}
	}

	public virtual void Shop()
	{
		if (canClick)
		{
			adMobCtrl.SendMessage("B1Show");
			adMobCtrl.SendMessage("ChangePostUpperLeft");
			googlePlayCtrl.SendMessage("SendView", "Shop");
			lastContainerName.SetActive(false);
			socialMediaContainer.SetActive(false);
			shopContainer.SetActive(true);
			ContainerReset(shopContainer);
			((UILabel)currentGoldLabel.GetComponent(typeof(UILabel))).text = GameCtrl.goldCount.ToString();
			((UILabel)currentGemLabel.GetComponent(typeof(UILabel))).text = "0";
			// The arrow object is sent GoToShopDevilsFruit only when the shop was opened from the
			// revive panel.
			if (lastContainerName == reviveContainer)
			{
				arrow.SendMessage("GoToShopDevilsFruit");
			}
		}
	}

	/// <summary>
	/// Unlike the other panel openers, NoMoney ignores canClick. NoMoneyBack only hides the panel
	/// and does not reactivate lastContainerName.
	/// </summary>
	public virtual void NoMoney()
	{
		lastContainerName.SetActive(false);
		noMoneyContainer.SetActive(true);
		ContainerReset(noMoneyContainer);
	}

	public virtual void NoMoneyBack()
	{
		if (canClick)
		{
			noMoneyContainer.SetActive(false);
		}
	}

	public virtual void ReviveBack()
	{
		reviveContainer.SetActive(false);
	}

	public virtual void SettingsBack()
	{
		if (canClick)
		{
			settingContainer.SetActive(false);
			lastContainerName.SetActive(true);
			ContainerReset(lastContainerName);
			adMobCtrl.SendMessage("B2Hide");
			if (lastContainerName == mainMenuContainer)
			{
				((Animator)mainMenuContainer.GetComponent(typeof(Animator))).SetBool("MoveIn", true);
				StartCoroutine(DelayShowSocial(1));
			}
		}
	}

	public virtual void ShopBack()
	{
		// If the shop was opened from the revive panel, the second branch returns to it with no ad
		// messages, no social panel and no menu animation. From any other panel, the banner is
		// hidden and repositioned and the social panel is scheduled.
		if (canClick && lastContainerName != reviveContainer)
		{
			adMobCtrl.SendMessage("B1Hide");
			adMobCtrl.SendMessage("ChangePostUpperRight");
			adMobCtrl.SendMessage("ShowCBShopBack");
			shopContainer.SetActive(false);
			lastContainerName.SetActive(true);
			StartCoroutine(DelayShowSocial(1));
			ContainerReset(lastContainerName);
			if (lastContainerName == mainMenuContainer)
			{
				((Animator)mainMenuContainer.GetComponent(typeof(Animator))).SetBool("MoveIn", true);
			}
		}
		else if (canClick && lastContainerName == reviveContainer)
		{
			shopContainer.SetActive(false);
			lastContainerName.SetActive(true);
			ContainerReset(lastContainerName);
		}
	}

	public virtual void CreditsBack()
	{
		if (canClick)
		{
			creditsContainer.SetActive(false);
			lastContainerName.SetActive(true);
			StartCoroutine(DelayShowSocial(1));
			ContainerReset(lastContainerName);
			if (lastContainerName == mainMenuContainer)
			{
				((Animator)mainMenuContainer.GetComponent(typeof(Animator))).SetBool("MoveIn", true);
			}
			adMobCtrl.SendMessage("ShowCBCreditsBack");
		}
	}

	/// <summary>
	/// Shows the revive offer and makes it the panel the shop returns to. FreeReviveButton is
	/// switched on only when a reward video is cached and no reward has been taken yet; nothing
	/// here switches it off again.
	/// </summary>
	public virtual void RevivePanel()
	{
		reviveContainer.SetActive(true);
		ContainerReset(reviveContainer);
		lastContainerName = reviveContainer;
		bool rewardVideoCached = GameCtrl.rewardVideoCached;
		if (rewardVideoCached && !GameCtrl.hasGetReward)
		{
			reviveContainer.transform.FindChild("FreeReviveButton").gameObject.SetActive(true);
		}
		Debug.Log(rewardVideoCached);
	}

	public virtual IEnumerator GameOver()
	{
		lastContainerName = gameOverContainer;
		gameUIContainer.SetActive(false);
		gameOverContainer.SetActive(true);
		ContainerReset(gameOverContainer);
		transform.FindChild("BgGameOverSound").audio.Play();
		int deathCount = PlayerPrefs.GetInt("deathCount");
		// deathCount is read before it is incremented and defaults to 0. The rate dialog is
		// therefore offered on the 4th, 11th, 31st, 51st and 101st game over, unless NoRate is 1.
		if (deathCount == 3 || deathCount == 10 || deathCount == 30 || deathCount == 50 || deathCount == 100)
		{
			if (PlayerPrefs.GetInt("NoRate") != 1)
			{
				googlePlayCtrl.SendMessage("RateDialogPopUp");
			}
		}
		PlayerPrefs.SetInt("deathCount", deathCount + 1);
		audio.Stop();
		audio.clip = gameoverBGM;
		audio.Play();
		audio.loop = false;
		// If Save already ran in this scene, hasSaved keeps the totals from being added a second
		// time.
		if (!hasSaved)
		{
			Save();
		}
		// About 30% of game overs (rand above 0.7) wait 0.6 s and send ShowCBGameOver; the rest
		// send B2Show at once.
		float rand = UnityEngine.Random.Range(0f, 1f);
		if (rand > 0.7f)
		{
			yield return new WaitForSeconds(0.6f);
			adMobCtrl.SendMessage("ShowCBGameOver");
		}
		else
		{
			adMobCtrl.SendMessage("B2Show");
		}
	}

	/// <summary>
	/// Marks the next load as in-game and starts loading scene 1 with activation held, then shows
	/// the fade. The scene switches only when CanLoadPlayScreen is called, and canClick stays false
	/// until then so repeated presses are ignored.
	/// </summary>
	public virtual void Restart()
	{
		if (canClick)
		{
			canClick = false;
			adMobCtrl.SendMessage("B2Destroy");
			PlayerPrefs.SetInt("mainMenu", 0);
			googlePlayCtrl.SendMessage("SendButtonEvent", "Restart");
			playScene = Application.LoadLevelAsync(1);
			playScene.allowSceneActivation = false;
			playLoadingFadeIn.SetActive(true);
			if (!hasSaved)
			{
				Save();
			}
			playLoadingFadeIn.SetActive(true);
		}
	}

	/// <summary>
	/// Same as Restart, but it writes mainMenu = 1 so the reloaded scene opens on the menu, and it
	/// waits for CanLoadScreen instead.
	/// </summary>
	public virtual void menu()
	{
		if (canClick)
		{
			canClick = false;
			adMobCtrl.SendMessage("B2Destroy");
			googlePlayCtrl.SendMessage("SendButtonEvent", "Menu");
			PlayerPrefs.SetInt("mainMenu", 1);
			if (!hasSaved)
			{
				Save();
			}
			loadScene = Application.LoadLevelAsync(1);
			loadScene.allowSceneActivation = false;
			loadingFadeIn.SetActive(true);
		}
	}

	/// <summary>
	/// Call only after menu has created loadScene; CanLoadPlayScreen likewise needs the playScene
	/// created by Restart.
	/// </summary>
	public virtual void CanLoadScreen()
	{
		loadScene.allowSceneActivation = true;
	}

	public virtual void CanLoadPlayScreen()
	{
		playScene.allowSceneActivation = true;
	}

	public virtual IEnumerator ChanceLoadInsterstitial()
	{
		yield return typeof(WaitForEndOfFrame);
		adMobCtrl.SendMessage("halfInsterStitialAd");
	}

	/// <summary>
	/// Folds one run into the stored totals. Score is points rounded to the nearest int: 123.6
	/// points give 124, which replaces a stored HighScore of 100 and triggers the feedback message.
	/// </summary>
	public virtual void Save()
	{
		hasSaved = true;
		int HighScore = PlayerPrefs.GetInt("HighScore");
		int Score = Mathf.RoundToInt(GameCtrl.points);
		if (Score > HighScore)
		{
			HighScore = Score;
			PlayerPrefs.SetInt("HighScore", HighScore);
			googlePlayCtrl.SendMessage("displayFeedback", "Congratulation! New High Score! " + Score);
		}
		// The run's gold is added to both CurrentGold and GoldTaken.
		int currentGold = PlayerPrefs.GetInt("CurrentGold");
		PlayerPrefs.SetInt("CurrentGold", currentGold + GameCtrl.goldCount);
		int GoldTaken = PlayerPrefs.GetInt("GoldTaken");
		PlayerPrefs.SetInt("GoldTaken", GoldTaken + GameCtrl.goldCount);
		// A fractional sum is truncated: 500 stored plus a dist of 37.9 gives 537.
		int TotalDistance = PlayerPrefs.GetInt("OverallDistTravelled");
		PlayerPrefs.SetInt("OverallDistTravelled", (int)(TotalDistance + GameCtrl.dist));
		int BananaEatenCount = PlayerPrefs.GetInt("TotalBananaEatenCount");
		// Each banana count for this game overwrites its InGame key and is also added to its Total
		// key.
		PlayerPrefs.SetInt("BananaEatenInGame", AchievementCtrl.bananaEatenInGame);
		PlayerPrefs.SetInt("TotalBananaEatenCount", BananaEatenCount + AchievementCtrl.bananaEatenInGame);
		int BananaHitPirateCount = PlayerPrefs.GetInt("TotalBananaHitPirateCount");
		PlayerPrefs.SetInt("BananaHitPirateInGame", AchievementCtrl.bananaHitPirateInGame);
		PlayerPrefs.SetInt("TotalBananaHitPirateCount", BananaHitPirateCount + AchievementCtrl.bananaHitPirateInGame);
		googlePlayCtrl.SendMessage("LeaderBoardSubmit");
		((UILabel)scoreLabel.GetComponent(typeof(UILabel))).text = "Score : " + Mathf.Round(Score);
		((UILabel)highScoreLabel.GetComponent(typeof(UILabel))).text = "HighScore : " + HighScore;
	}

	/// <summary>
	/// Freezes play: pauseSpeed goes to 0, all audio is silenced through the global AudioListener
	/// volume, input is blocked and the player's velocity is zeroed. The pause panel is then shown
	/// with the current score and gold.
	/// </summary>
	public virtual void Pause()
	{
		if (canClick)
		{
			GameCtrl.pauseSpeed = 0;
			AudioListener.volume = 0;
			((InputCtrl)inputCtrl.GetComponent(typeof(InputCtrl))).isBlocked = true;
			((Rigidbody)player.GetComponent(typeof(Rigidbody))).velocity = Vector3.zero;
			gameUIContainer.SetActive(false);
			pauseContainer.SetActive(true);
			ContainerReset(pauseContainer);
			((UILabel)scorePauseLabel.GetComponent(typeof(UILabel))).text = "Score : " + Mathf.RoundToInt(GameCtrl.points);
			((UILabel)goldPauseLabel.GetComponent(typeof(UILabel))).text = GameCtrl.goldCount.ToString();
			adMobCtrl.SendMessage("B2Show");
		}
	}

	/// <summary>
	/// Hides the pause panel and restores speed and sound at once. canClick stays false and input
	/// stays blocked until the countdown ends; only then are input, the player and the game UI
	/// brought back.
	/// </summary>
	public virtual IEnumerator Resume()
	{
		canClick = false;
		GameCtrl.InstantSpeedChangeToNormal();
		GameCtrl.UnMute();
		pauseContainer.SetActive(false);
		// Counts down from 4 in frame-time steps until the timer drops below -0.1, so the wait
		// lasts about 4.1 seconds at any frame rate.
		for (float timer = 4f; timer >= -0.1f; timer -= Time.deltaTime)
		{
			yield return null;
		}
		inputCtrl.SendMessage("Unblock");
		player.SendMessage("ShowResStart");
		gameUIContainer.SetActive(true);
		canClick = true;
	}

	public virtual void CanClickTrue()
	{
		canClick = true;
	}

	public virtual void CanClickFalse()
	{
		canClick = false;
	}

	public virtual void Main()
	{
	}
}
