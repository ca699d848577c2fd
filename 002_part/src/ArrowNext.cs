/*
 * Drives a four-tab shop carousel built on NGUI scroll views. Each FixedUpdate finds the child of
 * the current tab nearest the scroll view's center. When that index changes, it reads the child's
 * ShopItemsCtrl cost, type and level key, plays a click sound and shows one of three buttons. Next
 * and Prev center the neighboring item, and the tab methods switch which scroll view and centering
 * script are in use. Buy spends saved gold, or forwards real-money items to googleIAPCtrl, using
 * the item FixedUpdate last picked up.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArrowNext : MonoBehaviour {
	
	
	/// <summary>
	/// These three arrays are indexed by tab number; the tab and shortcut methods touch indices 0
	/// to 3, so each needs at least four entries.
	/// </summary>
	public GameObject[] scollViews;
	public GameObject[] centerOnChild;
	public GameObject[] invis;
	
	public GameObject googleIAPCtrl;
	public GameObject notificationCtrl;
	
	public GameObject upgradeButton;
	public GameObject upgradedButton;
	public GameObject purchasedButton;
	
	public GameObject firstTab;
	public GameObject fourthTab;
	
	/// <summary>
	/// Centering script of the current tab; Start takes tab 0's, and each tab method replaces it
	/// before FixedUpdate next reads it.
	/// </summary>
	private UICenterOnChild centerOnChildScript;
	
	private ShopItemsCtrl itemInfo;
	private float itemCost;
	private string itemType;
	private string itemLvlName;
	
	/* gamecontroller stuff */
	private GameObject GameCtrller;
	
	private int nearestIndex;
	private int tabNum = 0;
	
	public ArrowNext() {
		// -10 matches no child index, so the next FixedUpdate always treats the centered item as
		// new and refreshes the item info and buttons; the tab methods reset it for the same
		// reason.
		nearestIndex = -10;
	}
	
	// Use this for initialization
	public virtual void  Start (){
		GameCtrller = GameObject.FindGameObjectWithTag ("GameController");
		
		centerOnChildScript = (UICenterOnChild)centerOnChild[tabNum].GetComponent(typeof(UICenterOnChild));
	}
	
	public virtual void  FixedUpdate (){
		
		Vector3[] corners = centerOnChildScript.mScrollView.panel.worldCorners;
		// Calculate the scrollview's center in world coordinates
		Vector3 center = (corners[2] + corners[0]) * 0.5f;
		// Offset this value by the momentum
		Vector3 momentumOffset = center - centerOnChildScript.mScrollView.currentMomentum * (centerOnChildScript.mScrollView.momentumAmount * 0.1f);
		
		int count = centerOnChild[tabNum].transform.childCount;
		
		// Terminology: nearest to scollView's center ~ closest to center ~ centered
		float minDistance = float.MaxValue;
		
		Transform closest = null;
		int x=0;
		// Determine which child's center is nearest to scollView's center
		
		for (int i = 0; i < count; ++i) {
			Transform t = centerOnChild[tabNum].transform.GetChild(i);
			float distance = Vector3.SqrMagnitude(t.position - momentumOffset);
			// Strict less-than keeps the lowest index when two children are equally distant.
			if( distance < minDistance) {
				
				minDistance = distance;
				closest = t;
				x = i;
			}
		}
		
		// Item data and buttons change only when the nearest index differs from the last one seen,
		// so scrolling within one item does not replay the sound or reset the buttons.
		if( nearestIndex != x ) {
			
			itemInfo = (ShopItemsCtrl)centerOnChild[tabNum].transform.GetChild(x).gameObject.GetComponent(typeof(ShopItemsCtrl));
			
			// Buy reads these cached values, so it acts on whichever item FixedUpdate last found
			// nearest.
			itemCost = itemInfo.cost;
			itemType = itemInfo.itemType;
			itemLvlName = itemInfo.levelName;
			
			
			nearestIndex = x;
			
			((AudioSource)transform.parent.GetComponent(typeof(AudioSource))).Play();
			
			CheckButton();
		}
	}
	
	public virtual void  CheckButton (){								
		
		// Maximum levels per item type: health is maxed at 3, and powerDuration, powerRate and
		// lunchBox at 6. For example, health level 2 shows the upgrade button and level 3 the
		// upgraded one. A missing key reads as 0.
		switch (itemType) {
			case "moneyItem":
				// A real-money item with a stored level of 1 or more shows the purchased button
				// instead.
				if (PlayerPrefs.GetInt(itemLvlName) >= 1) {
					
					upgradedButton.SetActive(false);
					upgradeButton.SetActive(false);
					purchasedButton.SetActive(true);
				}
				else {
					UpgradeButtonActive();
				}
				break;
			case "health":
				if (PlayerPrefs.GetInt(itemLvlName) >= 3) {
					UpgradedButtonActive();
				}
				else {
					UpgradeButtonActive();
				}
				break;
			case "powerDuration":
				if (PlayerPrefs.GetInt(itemLvlName) >= 6) {
					UpgradedButtonActive();
				}
				else {
					UpgradeButtonActive();
				}
				break;
			case "powerRate":
				if (PlayerPrefs.GetInt(itemLvlName) >= 6) {
					UpgradedButtonActive();
				}
				else {
					UpgradeButtonActive();
				}
				break;
			case "lunchBox":
				if (PlayerPrefs.GetInt(itemLvlName) >= 6) {
					UpgradedButtonActive();
				}
				else {
					UpgradeButtonActive();
				}
				break;
				
			// devilFruits always shows the upgrade button, so it can be bought again and again,
			// and comingSoon always shows the upgraded one.
			case "devilFruits":
				UpgradeButtonActive();
				break;
			case "comingSoon":
				UpgradedButtonActive();
				break;		
			// Any other type counts as done once its stored level is 1 or more.
			default:
				if (PlayerPrefs.GetInt(itemLvlName) >= 1) {
					UpgradedButtonActive();
				}
				else {
					UpgradeButtonActive();
				}
				break;
		}
	}
	
	/// <summary>
	/// Each of these two helpers leaves exactly one of the three buttons active.
	/// </summary>
	public virtual void UpgradeButtonActive() {
		upgradedButton.SetActive(false);
		upgradeButton.SetActive(true);
		purchasedButton.SetActive(false);
	}
	
	public virtual void UpgradedButtonActive() {
		upgradedButton.SetActive(true);
		upgradeButton.SetActive(false);
		purchasedButton.SetActive(false);
	}
	
	/// <summary>
	/// Repeats the nearest-child search from FixedUpdate, then centers the next child, staying on
	/// the last one when already at the end.
	/// </summary>
	public virtual void Next () {
		Vector3[] corners = centerOnChildScript.mScrollView.panel.worldCorners;
		// Calculate the scrollview's center in world coordinates
		Vector3 center = (corners[2] + corners[0]) * 0.5f;
		// Offset this value by the momentum
		Vector3 momentumOffset = center - centerOnChildScript.mScrollView.currentMomentum * (centerOnChildScript.mScrollView.momentumAmount * 0.1f);
		
		int count = centerOnChild[tabNum].transform.childCount;
		
		// Terminology: nearest to scollView's center ~ closest to center ~ centered
		float minDistance = float.MaxValue;
		
		Transform closest = null;
		int x=0;
		// Determine which child's center is nearest to scollView's center
		
		for (int i = 0; i < count; ++i) {
			Transform t = centerOnChild[tabNum].transform.GetChild(i);
			float distance = Vector3.SqrMagnitude(t.position - momentumOffset);
			if( distance < minDistance) {
				
				minDistance = distance;
				closest = t;
				x = i;
			}
		}
		
		if (x + 1 < count) {
			centerOnChildScript.CenterOn (centerOnChild[tabNum].transform.GetChild(x + 1));
		}
		else {
			centerOnChildScript.CenterOn (centerOnChild[tabNum].transform.GetChild(x));
		}
		
		
		
	}
	
	/// <summary>
	/// Mirror of Next: centers the previous child, staying on the first one when already at the
	/// start.
	/// </summary>
	public virtual void Prev () {
		Vector3[] corners = centerOnChildScript.mScrollView.panel.worldCorners;
		// Calculate the scrollview's center in world coordinates
		Vector3 center = (corners[2] + corners[0]) * 0.5f;
		// Offset this value by the momentum
		Vector3 momentumOffset = center - centerOnChildScript.mScrollView.currentMomentum * (centerOnChildScript.mScrollView.momentumAmount * 0.1f);
		
		int count = centerOnChild[tabNum].transform.childCount;
		
		// Terminology: nearest to scollView's center ~ closest to center ~ centered
		float minDistance = float.MaxValue;
		
		Transform closest = null;
		int x=0;
		// Determine which child's center is nearest to scollView's center
		
		for (int i = 0; i < count; ++i) {
			Transform t = centerOnChild[tabNum].transform.GetChild(i);
			float distance = Vector3.SqrMagnitude(t.position - momentumOffset);
			if( distance < minDistance) {
				
				minDistance = distance;
				closest = t;
				x = i;
			}
		}
		
		if (x-1 >= 0 ) {
			centerOnChildScript.CenterOn (centerOnChild[tabNum].transform.GetChild(x-1));
		}
		else {
			centerOnChildScript.CenterOn (centerOnChild[tabNum].transform.GetChild(x));
		}
		
		
	}
	
	/// <summary>
	/// Coroutine that opens the first tab at its child 3: it centers child 0, waits one frame, then
	/// centers child 3 with whatever centering script is current. Setting nearestIndex to 0 means
	/// FixedUpdate refreshes the item info only if the centered child is not index 0.
	/// </summary>
	public virtual IEnumerator GoToShopGold() {
		
		scollViews[0].SetActive (true);
		scollViews[1].SetActive (false);
		scollViews[2].SetActive (false);
		scollViews[3].SetActive (false);
		
		invis[0].SetActive (true);
		invis[1].SetActive (false);
		invis[2].SetActive (false);
		invis[3].SetActive (false);
		
		firstTab.SendMessage ("OnClick");
		
		nearestIndex = 0;

		centerOnChildScript.CenterOn (centerOnChild[0].transform.GetChild(0));
		yield return null;
		centerOnChildScript.CenterOn (centerOnChild[0].transform.GetChild(3));
	}
	
	/// <summary>
	/// Same pattern for the fourth tab, finishing on that tab's first child.
	/// </summary>
	public virtual IEnumerator GoToShopDevilsFruit() {
		
		scollViews[0].SetActive (false);
		scollViews[1].SetActive (false);
		scollViews[2].SetActive (false);
		scollViews[3].SetActive (true);
		
		invis[0].SetActive (false);
		invis[1].SetActive (false);
		invis[2].SetActive (false);
		invis[3].SetActive (true);
		
		fourthTab.SendMessage ("OnClick");
		
		nearestIndex = 3;
		
		centerOnChildScript.CenterOn (centerOnChild[0].transform.GetChild(3));
		yield return null;
		centerOnChildScript.CenterOn (centerOnChild[3].transform.GetChild(0));
	}
	
	/// <summary>
	/// Each tab method plays the root's PlayAudio, records the tab number, swaps in that tab's
	/// centering script and shows only that tab's scroll view and invis object.
	/// </summary>
	public virtual void firstButton() {
		nearestIndex = -10;
		
		transform.root.gameObject.SendMessage("PlayAudio");
		
		tabNum = 0;
		
		centerOnChildScript = (UICenterOnChild)centerOnChild[tabNum].GetComponent(typeof(UICenterOnChild));
		
		scollViews[0].SetActive (true);
		scollViews[1].SetActive (false);
		scollViews[2].SetActive (false);
		scollViews[3].SetActive (false);
		
		invis[0].SetActive (true);
		invis[1].SetActive (false);
		invis[2].SetActive (false);
		invis[3].SetActive (false);
	}
	public virtual void SecondButton() {
		nearestIndex = -10;
		
		transform.root.gameObject.SendMessage("PlayAudio");
		
		tabNum = 1;
		
		centerOnChildScript = (UICenterOnChild)centerOnChild[tabNum].GetComponent(typeof(UICenterOnChild));
		
		scollViews[0].SetActive (false);
		scollViews[1].SetActive (true);
		scollViews[2].SetActive (false);
		scollViews[3].SetActive (false);
		
		invis[0].SetActive (false);
		invis[1].SetActive (true);
		invis[2].SetActive (false);
		invis[3].SetActive (false);
	}
	public virtual void ThirdButton() {
		nearestIndex = -10;

		transform.root.gameObject.SendMessage("PlayAudio");
		
		tabNum = 2;
		
		centerOnChildScript = (UICenterOnChild)centerOnChild[tabNum].GetComponent(typeof(UICenterOnChild));
		
		scollViews[0].SetActive (false);
		scollViews[1].SetActive (false);
		scollViews[2].SetActive (true);
		scollViews[3].SetActive (false);
		
		invis[0].SetActive (false);
		invis[1].SetActive (false);
		invis[2].SetActive (true);
		invis[3].SetActive (false);
	}
	public virtual void FourthButton() {
		nearestIndex = -10;
		transform.root.gameObject.SendMessage("PlayAudio");
		
		tabNum = 3;
		
		centerOnChildScript = (UICenterOnChild)centerOnChild[tabNum].GetComponent(typeof(UICenterOnChild));
		
		scollViews[0].SetActive (false);
		scollViews[1].SetActive (false);
		scollViews[2].SetActive (false);
		scollViews[3].SetActive (true);
		
		invis[0].SetActive (false);
		invis[1].SetActive (false);
		invis[2].SetActive (false);
		invis[3].SetActive (true);
	}
	
	/// <summary>
	/// Branches are tried in order. Real-money items always go to googleIAPCtrl by message without
	/// touching gold. The gold branches need gold strictly above itemCost, so 500 gold against a
	/// cost of 500 opens the no-gold dialog.
	/// </summary>
	public virtual void Buy () {
		int currGold = PlayerPrefs.GetInt("CurrentGold");
		
		int currLvl;
		
		if (itemType == "moneyItem") {
			currLvl = PlayerPrefs.GetInt(itemLvlName);
			// Real-money level names not listed here send nothing.
			switch (itemLvlName) {
				case "noAds":
					googleIAPCtrl.SendMessage("RemoveAds");
					break;
				case "coinDbler":
					googleIAPCtrl.SendMessage("CoinDbl");
					break;
				case "goldPack":
					googleIAPCtrl.SendMessage("GoldPack");
					break;
				case "goldBag":
					googleIAPCtrl.SendMessage("GoldBag");
					break;
				case "goldChest":
					googleIAPCtrl.SendMessage("GoldChest");
					break;
				case "goldMountain":
					googleIAPCtrl.SendMessage("GoldMountain");
					break;
			}
		}
		else if ((currGold > itemCost) && (itemType == "devilFruits")) {
			// itemCost is a float, so the difference is truncated to an int when stored.
			PlayerPrefs.SetInt("CurrentGold", (int)(currGold - itemCost));
			
			int fruitsCount = PlayerPrefs.GetInt("devilFruits");
			// Each purchase adds 5 to the devilFruits count rather than raising a level.
			PlayerPrefs.SetInt("devilFruits", fruitsCount + 5);
			Debug.Log(PlayerPrefs.GetInt("devilFruits"));
			
			notificationCtrl.SendMessage("displayFeedback", "Received 5 Devil's Fruits");
		}
		else if ((currGold > itemCost) && (itemType == "bouncyBanana")) {
			PlayerPrefs.SetInt("CurrentGold", (int)(currGold - itemCost));
			
			// Sets the fixed bouncyBananaLvl key to 1 instead of incrementing the item's own level
			// key.
			PlayerPrefs.SetInt("bouncyBananaLvl", 1);
			
			notificationCtrl.SendMessage("displayFeedback", "Bounce enabled");
			
		}
		else if (currGold > itemCost && itemType != "moneyItem"){
			PlayerPrefs.SetInt("CurrentGold", (int)(currGold - itemCost));
			
			currLvl = PlayerPrefs.GetInt(itemLvlName);
			
			// General upgrade: one level per purchase, with the new level also copied back to
			// itemInfo.level.
			PlayerPrefs.SetInt(itemLvlName, currLvl + 1);
			
			itemInfo.level = PlayerPrefs.GetInt(itemLvlName);
			
			notificationCtrl.SendMessage("displayFeedback", "Upgrade successful");
			
		}
		else {
			Debug.Log ("NOT ENOUGH GOLD");
			notificationCtrl.SendMessage("DialogPopUpNoGold");
		}
	}
}
