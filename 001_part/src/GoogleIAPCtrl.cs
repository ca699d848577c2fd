using UnityEngine;

/// <summary>
/// Starts the store and buys each of the shop's money items by its product id.
/// </summary>
public class GoogleIAPCtrl : MonoBehaviour {
	
	void Start() {
		GameBillingManagerExample.init();
	}
	
	void RemoveAds() {
		GameBillingManagerExample.purchase(GameBillingManagerExample.NO_ADS);
	}
	
	void CoinDbl() {
		GameBillingManagerExample.purchase(GameBillingManagerExample.COIN_DOUBLER);
	}
	
	void GoldPack() {
		GameBillingManagerExample.purchase(GameBillingManagerExample.GOLD_PACK);
	}
	
	void GoldBag() {
		GameBillingManagerExample.purchase(GameBillingManagerExample.GOLD_BAG);
	}
	
	void GoldChest() {
		GameBillingManagerExample.purchase(GameBillingManagerExample.GOLD_CHEST);
	}
	
	void GoldMountain() {
		GameBillingManagerExample.purchase(GameBillingManagerExample.GOLD_MOUNTAIN);
	}
}
