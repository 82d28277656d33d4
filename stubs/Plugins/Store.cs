// Stand-in for the in-app purchase plug-in (store, billing connection, restore). The store is
// reachable but never paid: nothing is ever purchased or restored, and a purchase ends in a failed
// result.
using System;
using UnityEngine;

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product = new UM_InAppProduct();
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;

	public override string ToString() { return isSuccess ? "connected" : "not connected"; }
}

public class UM_InAppPurchaseManager
{
	static readonly UM_InAppPurchaseManager manager = new UM_InAppPurchaseManager();

	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;

	public static UM_InAppPurchaseManager instance { get { return manager; } }
	public static UM_InAppPurchaseManager Instance { get { return manager; } }

	public void Init()
	{
		Debug.Log("Store: billing connected");
		if (OnBillingConnectFinishedAction != null) OnBillingConnectFinishedAction(new UM_BillingConnectionResult { isSuccess = true });
	}

	public bool IsProductPurchased(string id) { return false; }

	public void Purchase(string id)
	{
		Debug.Log("Store: purchase of " + id + " not paid");
		var result = new UM_PurchaseResult();
		result.product.id = id;
		if (OnPurchaseFlowFinishedAction != null) OnPurchaseFlowFinishedAction(result);
	}

	// A new launch of the app: the handlers of the scripts of the last one are gone.
	internal static void Reset()
	{
		OnPurchaseFlowFinishedAction = null;
		OnBillingConnectFinishedAction = null;
	}
}

public class IOSInAppPurchaseManager
{
	public void restorePurchases() { Debug.Log("Store: restore found no purchases"); }
}

public class ISN_Singleton<T> where T : new()
{
	public static readonly T instance = new T();
}

public class BaseIOSFeaturePreview : MonoBehaviour { }
