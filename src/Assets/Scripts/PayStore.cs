/*
 * Sells six consumable coin and gem packs through an Android in-app billing manager and keeps the
 * player's balances in ES2 storage. Static init registers the products and billing handlers once,
 * then loads the store. If setup succeeds, product details are fetched and any packs already owned
 * are consumed. A button click starts a purchase, and a successful purchase is consumed at once.
 * Only the consume callback adds the amount and saves it. Because those callbacks are static, they
 * raise updateData, and the next Update of a live instance copies the saved totals into the coin
 * and gem labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayStore : MonoBehaviour {
		
	public GameObject logo;
	/// <summary>
	/// Each array needs at least three items, since OnEnable and OnDisable index 0 to 2.
	/// </summary>
	public tk2dUIItem[] coins;
	public tk2dUIItem[] gems;
	public tk2dTextMesh _tk2dTextCoin;
	public tk2dTextMesh _tk2dTextJewel;
	
	/// <summary>
	/// These balances are shared by every instance and the static billing callbacks; Start reloads
	/// them from the ES2 keys "coin" and "jewel".
	/// </summary>
	public static int total_coin = 0;
	public static int total_jewel = 0;
	
	#region consts
	private const string KEY_COINS1 = "com.dalsavo.zombiedefense.herotower.3000coins";
	private const string KEY_COINS2 = "com.dalsavo.zombiedefense.herotower.15000coins";
	private const string KEY_COINS3 = "com.dalsavo.zombiedefense.herotower.50000coins";

	private const string KEY_GEMS1 = "com.dalsavo.zombiedefense.herotower.10gems";
	private const string KEY_GEMS2 = "com.dalsavo.zombiedefense.herotower.50gems";
	private const string KEY_GEMS3 = "com.dalsavo.zombiedefense.herotower.150gems";

	#endregion
	
	/// <summary>
	/// Set to true only after product details have been retrieved successfully.
	/// </summary>
	private static bool _isInited = false;
	/// <summary>
	/// Every PayStore Awake calls init, so this guard makes sure products are added and handlers
	/// subscribed only once per run. Without it each new store screen would add another set of
	/// handlers and credit every consume several times.
	/// </summary>
	private static bool ListnersAdded = false;
	/// <summary>
	/// The static consume callback sets this and Update clears it, so label changes happen on the
	/// frame loop of whichever instance is active.
	/// </summary>
	static bool updateData = false;

	static Dictionary<string, int> rm;
	static Dictionary<string, int> rn;

	void Awake(){
		init();
		AndroidGoogleAnalytics.instance.SendEvent ("PayStore", "View", "Paystore");
	}

	public static void init() {

		if(ListnersAdded) {
			return;
		}

		AndroidInAppPurchaseManager.instance.addProduct(KEY_COINS1);
		AndroidInAppPurchaseManager.instance.addProduct(KEY_COINS2);
		AndroidInAppPurchaseManager.instance.addProduct(KEY_COINS3);
		AndroidInAppPurchaseManager.instance.addProduct(KEY_GEMS1);
		AndroidInAppPurchaseManager.instance.addProduct(KEY_GEMS2);
		AndroidInAppPurchaseManager.instance.addProduct(KEY_GEMS3);

		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		// loadStore starts billing setup; the flow continues in OnBillingConnected.
		AndroidInAppPurchaseManager.instance.loadStore();
		ListnersAdded = true;
	}

	public static void purchase(string SKU) {
		AndroidInAppPurchaseManager.instance.purchase(SKU);
	}

	public static void consume(string SKU) {
		AndroidInAppPurchaseManager.instance.consume(SKU);
	}

	public static bool isInited {
		get {
			return _isInited;
		}
	}

	// Use this for initialization
	void Start () {
	
		// If a key is absent, the static total keeps its current value, which is 0 on a first run.
		if(ES2.Exists("coin")){
			total_coin = ES2.Load<int>("coin");
		}
		
		if(ES2.Exists("jewel")){
			total_jewel = ES2.Load<int>("jewel");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Labels are rewritten only when this flag is set, so they change after a consume, not on
		// Start.
		if(updateData){// if new data has downloaded
			update_coin();
			update_jewel();
			updateData = false;
		}
	}
	
	private void OnEnable () {
		coins[0].OnClick += payment_coin_1;
		coins[1].OnClick += payment_coin_2;
		coins[2].OnClick += payment_coin_3;

		gems[0].OnClick += payment_gems_1;
		gems[1].OnClick += payment_gems_2;
		gems[2].OnClick += payment_gems_3;

	}
	
	private void OnDisable () {
		coins[0].OnClick -= payment_coin_1;
		coins[1].OnClick -= payment_coin_2;
		coins[2].OnClick -= payment_coin_3;
		
		gems[0].OnClick -= payment_gems_1;
		gems[1].OnClick -= payment_gems_2;
		gems[2].OnClick -= payment_gems_3;
	}
	
	void payment_coin_1(){ // 3000 gold
		AndroidGoogleAnalytics.instance.SendEvent ("PayStore", "Click", "Coin1");
		purchase(KEY_COINS1);
	}
	
	void payment_coin_2(){ // 15000 gold
		AndroidGoogleAnalytics.instance.SendEvent ("PayStore", "Click", "Coin2");
		purchase(KEY_COINS2);
	}
	
	void payment_coin_3(){ // 50000 gold
		AndroidGoogleAnalytics.instance.SendEvent ("PayStore", "Click", "Coin3");
		purchase(KEY_COINS3);
	}
	
	void payment_gems_1(){  // 10 gem
		AndroidGoogleAnalytics.instance.SendEvent ("PayStore", "Click", "Gems1");
		purchase(KEY_GEMS1);
	}
	
	void payment_gems_2(){  // 50 gem
		AndroidGoogleAnalytics.instance.SendEvent ("PayStore", "Click", "Gems2");
		purchase(KEY_GEMS2);
	}
	
	void payment_gems_3(){  // 150 gem
		AndroidGoogleAnalytics.instance.SendEvent ("PayStore", "Click", "Gems3");
		purchase(KEY_GEMS3);
	}
	
	//In case you have consumable products
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		// Every recognised pack is consumable, so a purchase is consumed straight away; an unknown
		// SKU is left alone and nothing is credited.
		switch(purchase.SKU) {
			
		case KEY_COINS1:
			consume(KEY_COINS1);
			break;
			
		case KEY_COINS2:
			consume(KEY_COINS2);
			break;
			
		case KEY_COINS3:
			consume(KEY_COINS3);
			break;
			
		case KEY_GEMS1:
			consume(KEY_GEMS1);
			break;
			
		case KEY_GEMS2:
			consume(KEY_GEMS2);
			break;
			
		case KEY_GEMS3:
			consume(KEY_GEMS3);
			break;
	
		}
		
	}

	//When consume proccessing finished we can allow user to use the product
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {

		// Credit is given here, after consumption. For example, a KEY_COINS2 consume with
		// total_coin at 500 saves 15500 under "coin". Any other SKU changes no balance but still
		// sets updateData.
		switch(purchase.SKU) {
			
		case KEY_COINS1:
			total_coin += 3000;
			ES2.Save(total_coin,"coin");
			break;
			
		case KEY_COINS2:
			total_coin += 15000;
			ES2.Save(total_coin,"coin");
			break;
			
		case KEY_COINS3:
			total_coin += 50000;
			ES2.Save(total_coin,"coin");
			break;
			
		case KEY_GEMS1:
			total_jewel += 10;
			ES2.Save(total_jewel,"jewel");
			break;
			
		case KEY_GEMS2:
			total_jewel += 50;
			ES2.Save(total_jewel,"jewel");
			break;
			
		case KEY_GEMS3:
			total_jewel += 150;
			ES2.Save(total_jewel,"jewel");
			break;
			
		}
		
		updateData = true;
	}
						

	/// <summary>
	/// On success the purchase is passed on for consumption; on failure a dialog is shown.
	/// </summary>
	private static void OnProductPurchased(BillingResult result)  {

		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			ShowMessageResponse(result);
		}
	}



	private static void OnProductConsumed(BillingResult result)  {
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
			ShowMessageResponse(result);
		}
	}
	

	private static void OnBillingConnected(BillingResult result) {
		
		// The handler removes itself first, so it runs for one setup event only. On failure
		// nothing further happens and isInited stays false.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if(result.isSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
		
	}
	
	
	private static void OnRetrieveProductsFinised(BillingResult result) {
		// Also removes itself. On success, owned packs are sent for consumption before isInited is
		// set.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		if(result.isSuccess) {
			UpdateStoreData();
			
			_isInited = true;
		} else {
			ShowMessageResponse(result);
		}
		
	}


	private static void ShowMessageResponse(BillingResult response) {
		// Only the listed responses show a dialog; any other failure code is silent.
		switch(response.response) {
		case BillingResponse.ResultUserCanceled:
		case BillingResponse.HelperUserCancelled:
			AndroidMessage.Create("Purchased Responce", "User pressed back or canceled a dialog");
			break;

		case BillingResponse.ResultError:
			AndroidMessage.Create("Purchased Responce", "Network connection is down");
			break;

		case BillingResponse.ResultItemNotOwned:
			AndroidMessage.Create("Purchased Responce", "Failure to consume since item is not owned");
			break;

		case BillingResponse.ResultItemAlreadyOwned:
			AndroidMessage.Create("Purchased Responce", "Failure to purchase since item is already owned");
			break;

		case BillingResponse.ResultItemUnavailable:
			AndroidMessage.Create("Purchased Responce", "Requested product is not available for purchase");
			break;

		}
		
	}
	
	private static void UpdateStoreData() {
		
		foreach(GoogleProductTemplate proudct in AndroidInAppPurchaseManager.instance.inventory.products) {
			Debug.Log("Loaded product: " + proudct.title);
		}

		// Any pack the inventory still lists as purchased is consumed here, and that consume
		// credits the player through OnProcessingConsumeProduct just like a new purchase.
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(KEY_COINS1)) {
			consume (KEY_COINS1);
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(KEY_COINS2)) {
			consume (KEY_COINS2);
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(KEY_COINS3)) {
			consume (KEY_COINS3);
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(KEY_GEMS1)) {
			consume (KEY_GEMS1);
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(KEY_GEMS2)) {
			consume (KEY_GEMS2);
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(KEY_GEMS3)) {
			consume (KEY_GEMS3);
		}
	}

	public void update_jewel(){
		// Reads the saved value rather than total_jewel; if "jewel" was never saved, the label is
		// left as it is.
		if(ES2.Exists("jewel")){
			_tk2dTextJewel.text = ES2.Load<int>("jewel").ToString();
			_tk2dTextJewel.Commit();
		}
	}
	
	public void update_coin(){
		// Works the same way as update_jewel, for the "coin" key.
		if(ES2.Exists("coin")){
			_tk2dTextCoin.text = ES2.Load<int>("coin").ToString();
			_tk2dTextCoin.Commit();
		}
	}
}
