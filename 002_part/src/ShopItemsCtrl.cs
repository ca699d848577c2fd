using UnityEngine;

/// <summary>
/// One item of the shop's list: its price, its type and the PlayerPrefs key of its level.
/// </summary>
public class ShopItemsCtrl : MonoBehaviour {
	public float cost;
	public string itemType;
	public string levelName;
	public int level;
}
