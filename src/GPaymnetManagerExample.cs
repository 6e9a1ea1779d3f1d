using UnityEngine;

/// <summary>
/// Connects billing once and turns a paid coin pack into coins. The pack is the one shop.buy kept
/// in shop.currentIndex; an unpaid answer adds nothing.
/// </summary>
public class GPaymnetManagerExample {

	public static bool isInited;

	public static void init()
	{
		Singletone<AndroidInAppPurchaseManager>.instance.ActionBillingSetupFinished += OnBillingConnected;
		Singletone<AndroidInAppPurchaseManager>.instance.ActionProductPurchased += OnProductPurchased;
		Singletone<AndroidInAppPurchaseManager>.instance.loadStore();
	}

	private static void OnBillingConnected(BillingResult result)
	{
		isInited = result.isSuccess;
	}

	private static void OnProductPurchased(BillingResult result)
	{
		if(!result.isSuccess)
		{
			Debug.Log("purchase not paid: " + result.sku);
			return;
		}
		if(shop.currentIndex==0){
			CheckSettings.addMoney(10);
		}
		if(shop.currentIndex==1){
			CheckSettings.addMoney(50);
		}
		if(shop.currentIndex==2){
			CheckSettings.addMoney(150);
		}
		shop.lastShowScore.checkScore();
	}
}
