using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The example's game scene, loaded afresh for a test.</summary>
static class Scene
{
	public static GameCtrl Ctrl => GameScene.controller.GetComponent<GameCtrl>();
	public static ButtonsCtrl Buttons => GameScene.controller.GetComponent<ButtonsCtrl>();
	public static string Active => string.Join(",", GameScene.panels.Where(p => p.activeSelf).Select(p => p.name));
	public static string Label(string name) => GameScene.uiRoot.GetComponentsInChildren(typeof(UILabel)).Cast<UILabel>().First(l => l.gameObject.name == name).text;

	/// <summary>A new start of the game, as after a launch, with these products paid in the store.</summary>
	public static void Load(int mainMenu, params string[] paid)
	{
		Engine.Reset();
		foreach (FieldInfo f in typeof(GameBillingManagerExample).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			if (f.FieldType == typeof(bool)) f.SetValue(null, false);
		foreach (string sku in paid) SA_Singleton<AndroidInAppPurchaseManager>.instance.MarkPaid(sku);
		GooglePlayManager.achievements.Clear();
		GoogleAnalytics.screens.Clear();
		AndroidRateUsPopUp.shown = 0;
		Engine.RegisterLevel(1, GameScene.Build);
		PlayerPrefs.SetInt("mainMenu", mainMenu);
		Engine.LoadLevel(1);
		Engine.Run(2);
	}

	public static void Press(string button, float seconds = 0.5f)
	{
		GameScene.Press(button);
		Engine.Run(seconds);
	}
}
