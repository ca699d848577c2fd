// Stand-in for the Android native plugin: its singletons and events, AdMob banners and full-screen
// ads, the native message box and in-app billing. No ad is fetched and nothing is paid: the store
// answers unpaid unless a test's own call marks a product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> where T : MonoBehaviour
{
	static T made;
	/// <summary>The scene's one, else one on a new object.</summary>
	public static T instance
	{
		get
		{
			if (!made) made = UnityEngine.Object.FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
			return made;
		}
	}
}

public class CEvent
{
	public object data;
}

public class EventDispatcher : MonoBehaviour
{
	Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	List<Delegate> Of(string name) => listeners.TryGetValue(name, out var l) ? l : listeners[name] = new List<Delegate>();
	public void addEventListener(string name, Action listener) => Of(name).Add(listener);
	public void addEventListener(string name, Action<CEvent> listener) => Of(name).Add(listener);
	public void removeEventListener(string name, Action listener) => Of(name).Remove(listener);
	public void removeEventListener(string name, Action<CEvent> listener) => Of(name).Remove(listener);

	public void dispatch(string name, object data = null)
	{
		foreach (Delegate d in Of(name).ToArray())
			if (d is Action a) a(); else ((Action<CEvent>)d)(new CEvent { data = data });
	}
}

public enum GoogleGenger { Unknown, Male, Female }
public enum AndroidMonth { JANUARY, FEBRUARY, MARCH, APRIL, MAY, JUNE, JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER }
public enum GADBannerSize { BANNER, SMART_BANNER }
public enum GADInAppResolution { RESOLUTION_SUCCESS, RESOLUTION_FAILURE, RESOLUTION_INVALID_PRODUCT, RESOLUTION_CANCELED }

/// <summary>Loads on the controller's next frame, then shows if ShowOnLoad.</summary>
public class GoogleMobileAdBanner
{
	public int id;
	public bool ShowOnLoad = true, IsLoaded, IsVisible;
	public TextAnchor anchor;
	public int refreshes;
	public void Show() => IsVisible = true;
	public void Hide() => IsVisible = false;
	public void Refresh() => refreshes++;
	public void SetBannerPosition(TextAnchor anchor) => this.anchor = anchor;
}

public class AndroidAdMobController : EventDispatcher
{
	public string bannersUnitId, interstitialsUnitId;
	public List<string> keywords = new List<string>();
	public Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	public bool interstitialLoaded;
	public int interstitialsShown;
	public GADInAppResolution? lastResolution;
	int lastBannerId;

	public void Init(string adUnitId) => bannersUnitId = adUnitId;
	public void SetInterstisialsUnitID(string adUnitId) => interstitialsUnitId = adUnitId;
	public void SetGender(GoogleGenger gender) { }
	public void AddKeyword(string keyword) => keywords.Add(keyword);
	public void SetBirthday(int year, AndroidMonth month, int day) { }
	public void TagForChildDirectedTreatment(bool tag) { }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		var b = new GoogleMobileAdBanner { id = ++lastBannerId, anchor = anchor };
		banners[b.id] = b;
		return b;
	}
	public void DestroyBanner(int id) => banners.Remove(id);

	void Update()
	{
		foreach (GoogleMobileAdBanner b in banners.Values)
			if (!b.IsLoaded) { b.IsLoaded = true; b.IsVisible = b.ShowOnLoad; }
	}

	public void LoadInterstitialAd()
	{
		interstitialLoaded = true;
		// The loaded event fires within this call, whereas a real AdMob load finishes later, once
		// its request comes back.
		dispatch("on_interstitial_ad_loaded");
	}
	/// <summary>Shows a loaded ad, which the player then closes.</summary>
	public void ShowInterstitialAd()
	{
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		interstitialsShown++;
		// Opened and closed fire back to back in this call, whereas a real interstitial stays on
		// screen until the player closes it.
		dispatch("on_interstitial_ad_opened");
		dispatch("on_interstitial_ad_closed");
	}
	public void StartInterstitialAd() { LoadInterstitialAd(); ShowInterstitialAd(); }
	public void RecordInAppResolution(GADInAppResolution resolution) => lastResolution = resolution;
}

public static class AndroidNative
{
	/// <summary>
	/// This writes to the log, whereas the plugin opens a native dialog.
	/// </summary>
	public static void showMessage(string title, string message) => Debug.Log(title + ": " + message);
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class BillingResult
{
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public BillingResult(string sku, bool success, string message)
	{
		purchase = new GooglePurchaseTemplate { SKU = sku };
		isSuccess = success;
		response = success ? 0 : 1;
		this.message = message;
	}
}

public class AndroidInventory
{
	internal HashSet<string> owned = new HashSet<string>();
	public bool IsProductPurchased(string SKU) => owned.Contains(SKU);
}

/// <summary>Kept across level loads. A product is owned only once a test's own call has marked it paid.</summary>
public class AndroidInAppPurchaseManager : EventDispatcher
{
	public List<string> products = new List<string>();
	public AndroidInventory inventory = new AndroidInventory();

	public AndroidInAppPurchaseManager() => DontDestroyOnLoad(this);

	public void addProduct(string SKU) => products.Add(SKU);
	public void loadStore(string base64EncodedPublicKey) =>
		dispatch("on_billing_setup_finished", new BillingResult(null, true, "Billing service connected"));
	public void retrieveProducDetails() =>
		dispatch("on_retrieve_produc_finished", new BillingResult(null, true, "Products retrieved"));
	public void purchase(string SKU)
	{
		bool paid = inventory.IsProductPurchased(SKU);
		dispatch("on_product_purchased", new BillingResult(SKU, paid, paid ? "Paid" : "Not paid"));
	}
	public void consume(string SKU) =>
		dispatch("on_product_consumed", new BillingResult(SKU, inventory.owned.Remove(SKU), "Consumed"));

	/// <summary>For a test only: the store takes this product as paid.</summary>
	public void MarkPaid(string SKU) => inventory.owned.Add(SKU);
}
