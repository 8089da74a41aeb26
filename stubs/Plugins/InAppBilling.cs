// Stand-in for the app store's in-app billing plug-in. There is no store here: every purchase
// answers unpaid. Only a test's own call may set testPurchasesPaid.
using System;
using UnityEngine;

public static class InAppBilling
{
	/// <summary>For tests only: purchases answer paid while it is set.</summary>
	public static bool testPurchasesPaid;

	/// <summary>Answers at once: paid or not.</summary>
	public static void purchaseProduct (string productId, Action<string, bool> done)
	{
		bool paid = testPurchasesPaid;
		Debug.Log ("In-app billing: " + productId + (paid ? " paid" : " not paid"));
		if (done != null) done (productId, paid);
	}
}
