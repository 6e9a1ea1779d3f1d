// Stand-in for the Android in-app billing SDK: no store here. It connects, and it answers every
// purchase unpaid; only a test's own call (answerPaid) makes the next purchase pay.
using System;

public class Singletone<T> where T : new()
{
	static T value;
	public static T instance { get { if (value == null) value = new T(); return value; } }
}

public class BillingResult
{
	public string sku;
	public bool isSuccess;
}

public class AndroidInAppPurchaseManager
{
	public event Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public event Action<BillingResult> ActionProductPurchased = delegate { };
	bool payNext;

	public void loadStore() { ActionBillingSetupFinished(new BillingResult { isSuccess = true }); }

	public void purchase(string sku)
	{
		Console.WriteLine("billing: " + sku + (payNext ? " paid" : " not paid"));
		ActionProductPurchased(new BillingResult { sku = sku, isSuccess = payNext });
		payNext = false;
	}

	/// <summary>For tests only: the store pays for the next purchase.</summary>
	public void answerPaid() { payNext = true; }
}
