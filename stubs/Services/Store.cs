// Plain stand-in for the billing service and the toast that it shows. No store is reached: every
// purchase answers unpaid and grants nothing. Toasts are logged.
using UnityEngine;

public class InAppManager : MonoBehaviour
{
	public void PurchaseProduct(string productId)
	{
		Debug.Log("Billing: purchase of " + productId + " requested; answered unpaid");
		ShowToast("Purchase not completed");
	}

	public void ShowToast(string text) => Debug.Log("Toast: " + text);
}
