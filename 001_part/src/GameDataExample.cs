using UnityEngine;

/// <summary>
/// Grants what the store sold, in the PlayerPrefs keys that the game reads.
/// </summary>
public class GameDataExample {
	public static void AddCoins(int count) {
		AddGold(count);
	}
	
	public static void AddGold(int count) {
		PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") + count);
	}
	
	public static void EnableCoinsBoost() {
		PlayerPrefs.SetInt("coinsBoost", 1);
	}
	
	public static void EnableCoinDb() {
		PlayerPrefs.SetInt("coinDbler", 1);
	}
	
	public static void ChangeTextAds() {
		PlayerPrefs.SetInt("noAds", 1);
	}
}
