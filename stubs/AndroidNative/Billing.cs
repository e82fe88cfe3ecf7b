// Stand-in for the Android Native plug-in's Google Play billing (AndroidInAppPurchaseManager and its result and
// product types), written from how PayStore calls it; no store is reached. It answers unpaid: the store sets up
// and lists its products, every purchase comes back cancelled and nothing is owned, unless a test's own call to
// ApprovePurchase lets the next purchase of one product succeed, which then has to be consumed as Google's would.
using System;
using System.Collections.Generic;

public static class BillingResponse
{
	public const int ResultOk = 0;
	public const int ResultUserCanceled = 1;
	public const int ResultItemUnavailable = 4;
	public const int ResultError = 6;
	public const int ResultItemAlreadyOwned = 7;
	public const int ResultItemNotOwned = 8;
	public const int HelperUserCancelled = -1005;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string title;
}

public class BillingResult
{
	public int response;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == BillingResponse.ResultOk; } }

	public BillingResult(int response, string sku)
	{
		this.response = response;
		purchase = new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInventory
{
	internal List<string> owned = new List<string>();
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public bool IsProductPurchased(string sku) { return owned.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	public AndroidInventory inventory = new AndroidInventory();
	List<string> skus = new List<string>();
	string approved;

	// For a test only: the next purchase of this product succeeds.
	public void ApprovePurchase(string sku) { approved = sku; }

	public void addProduct(string sku) { skus.Add(sku); }

	public void loadStore()
	{
		Console.WriteLine("Billing: store set up");
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(BillingResponse.ResultOk, null));
	}

	public void retrieveProducDetails()
	{
		inventory.products.Clear();
		foreach (string sku in skus) inventory.products.Add(new GoogleProductTemplate { title = sku });
		if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(BillingResponse.ResultOk, null));
	}

	public void purchase(string sku)
	{
		bool paid = approved == sku;
		approved = null;
		if (paid) inventory.owned.Add(sku);
		Console.WriteLine("Billing: purchase " + sku + (paid ? " paid" : " cancelled"));
		if (ActionProductPurchased != null) ActionProductPurchased(new BillingResult(paid ? BillingResponse.ResultOk : BillingResponse.ResultUserCanceled, sku));
	}

	public void consume(string sku)
	{
		bool owned = inventory.owned.Remove(sku);
		Console.WriteLine("Billing: consume " + sku + (owned ? " done" : " not owned"));
		if (ActionProductConsumed != null) ActionProductConsumed(new BillingResult(owned ? BillingResponse.ResultOk : BillingResponse.ResultItemNotOwned, sku));
	}
}
