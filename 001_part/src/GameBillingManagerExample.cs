using UnityEngine;


/// <summary>
/// A static billing front end: init registers the eight SKUs and the three event handlers, then
/// loads the store. A successful setup leads to a product-details request, and a successful
/// retrieval leads to UpdateStoreData and then isInited. Currency SKUs are consumed as soon as
/// their purchase succeeds, and they are credited only when the consume succeeds. The other three
/// SKUs apply their effect directly on purchase.
/// </summary>
public class GameBillingManagerExample : MonoBehaviour {
    private const string BartyFriend = "ACHIEVEMENT_ID_PLACEHOLDER_1";
    private const string QuantitativeEasing = "ACHIEVEMENT_ID_PLACEHOLDER_2";
    private const string TimeIsMoney = "ACHIEVEMENT_ID_PLACEHOLDER_3";

    /// <summary>
    /// These SKU strings are passed to addProduct and matched against purchase.SKU, so each one
    /// must equal the product ID the store returns.
    /// </summary>
    public const string COINS_ITEM      		= "small_coins_bag";
    public const string GOLD_PACK 				= "pack_of_gold1000";
    public const string GOLD_BAG 				= "bag_of_gold5000";
    public const string GOLD_CHEST 				= "chest_of_gold10000";
    public const string GOLD_MOUNTAIN 			= "mountain_of_gold100000";
    public const string COINS_BOOST  			= "coins_bonus";
    public const string NO_ADS = "no_advertisement";
    public const string COIN_DOUBLER = "coin_doubler";

    public NotificationsBartyRun notificationBartyRun;

    public const string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";

    
    /// <summary>
    /// Static guard that keeps repeated init calls from registering products and listeners twice;
    /// it is set only after loadStore has been called.
    /// </summary>
    private static bool ListnersAdded = false;

    /// <summary>
    /// Becomes true only after billing setup and product retrieval have both succeeded, and nothing
    /// here resets it.
    /// </summary>
    private static bool _isInited = false;
    /// <summary>
    /// Products and listeners are added before loadStore, so the setup-finished event can reach
    /// OnBillingConnected.
    /// </summary>
    public static void init() {
        if(ListnersAdded) 
            return;

        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(COINS_ITEM);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(GOLD_PACK);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(GOLD_BAG);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(GOLD_CHEST);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(GOLD_MOUNTAIN);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(COINS_BOOST);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(NO_ADS);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(COIN_DOUBLER);


        //Initializing events
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);


        //initialize the store
        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(base64EncodedPublicKey);
        ListnersAdded = true;
    }

    public static void purchase(string SKU) {
        SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
    }

    /// <summary>
    /// The outcome arrives asynchronously through the on_product_consumed event, which is handled
    /// by OnProductConsumed.
    /// </summary>
    public static void consume(string SKU) {
        SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
    }
	

	public static bool isInited {
		get {
			return _isInited;
		}
	}

   //--------------------------------------
    // EVENTS
    //--------------------------------------

    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		// Currency SKUs are not credited here; credit comes only from OnProcessingConsumeProduct,
		// so a failed consume grants nothing. The last three SKUs take effect immediately, and an
		// unlisted SKU is ignored.
		switch (purchase.SKU)
		{
		    case COINS_ITEM:
		        consume(COINS_ITEM);			
		        break;
		    case GOLD_PACK:
                consume(GOLD_PACK);			
		        break;
		    case GOLD_BAG:
		        consume(GOLD_BAG);			
		        break;
		    case GOLD_CHEST:
		        consume(GOLD_CHEST);			
		        break;
		    case GOLD_MOUNTAIN:
                consume(GOLD_MOUNTAIN);	
			    break;
			    
			case COINS_BOOST:
			    GameDataExample.EnableCoinsBoost();
		        break;
			    
			case NO_ADS:
		    	GameDataExample.ChangeTextAds();
				break;
			    
			case COIN_DOUBLER:
			    GameDataExample.EnableCoinDb();
				break;
		}
    }

    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {

        // Converts a consumed SKU into currency, for example GOLD_BAG adds 5600 gold and GOLD_PACK
        // adds 1200. Feature SKUs never reach a case here.
        switch (purchase.SKU)
        {
            case COINS_ITEM:
                GameDataExample.AddCoins(100);
                break;
            case GOLD_PACK:
                GameDataExample.AddGold(1200);
                break;
            case GOLD_BAG:
                GameDataExample.AddGold(5600);
                break;
            case GOLD_CHEST:
                GameDataExample.AddGold(25000);
                break;
            case GOLD_MOUNTAIN:
                GameDataExample.AddGold(100000);
                break;
        }

	}


	private static void OnProductPurchased (CEvent e) {
		BillingResult result = e.data as BillingResult;
		// On success the purchase is dispatched and feedback is shown; the response code and
		// message are logged either way.
		if(result.isSuccess) {
		  OnProcessingPurchasedProduct(result.purchase);
          SA_Singleton<NotificationsBartyRun>.instance.displayFeedback("Purchase completed");
        } else {
        }
        Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
	}

	private static void OnProductConsumed (CEvent e) {
		BillingResult result = e.data as BillingResult;
		// A currency purchase therefore shows "Purchase completed" twice, once here and once in
		// OnProductPurchased.
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
			SA_Singleton<NotificationsBartyRun>.instance.displayFeedback ("Purchase completed");
		} else {
		}
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);

	}

    private static void OnBillingConnected(CEvent e) {
        BillingResult result = e.data as BillingResult;
        // The handler removes itself first, so it runs once per registration; a later setup event
        // will not start a second retrieval.
        SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);

        // Product details are requested only when setup succeeded; on failure the chain stops and
        // isInited stays false.
        if (result.isSuccess) {
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
        } 

		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);



    }


	private static void OnRetriveProductsFinised (CEvent e) {
		BillingResult result = e.data as BillingResult;
		// Also a one-shot handler; stored purchases are reconciled before isInited is set, so
		// isInited implies the inventory was applied.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);

		if(result.isSuccess) {
			UpdateStoreData();
			_isInited = true;
		} else {
		}
	}


	/// <summary>
	/// Re-applies owned purchases from the inventory. The currency SKUs form an else-if chain, so
	/// at most one is consumed per call, taken in declaration order: if both GOLD_BAG and
	/// GOLD_CHEST are owned, only GOLD_BAG is consumed.
	/// </summary>
	public static void UpdateStoreData() {

        if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(COINS_ITEM))
        {
            consume(COINS_ITEM);
        }
        else if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(GOLD_PACK))
        {
            consume(GOLD_PACK);
        }
        else if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(GOLD_BAG))
        {
            consume(GOLD_BAG);
        }
        else if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(GOLD_CHEST))
        {
            consume(GOLD_CHEST);
        }
        else if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(GOLD_MOUNTAIN))
        {
            consume(GOLD_MOUNTAIN);
        }

        // Each feature SKU is checked on its own, so any combination of the three is re-enabled.
        if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(COINS_BOOST))
        {
            GameDataExample.EnableCoinsBoost();
        }
        if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(NO_ADS))
        {
            GameDataExample.ChangeTextAds();
        }
		if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(COIN_DOUBLER))
		{
			GameDataExample.EnableCoinDb();
		}
    }

}
