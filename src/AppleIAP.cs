/*
 * The game's purchase facade over the plugin. Instance() sets up the plugin once (AppleIAPIOS
 * passes the agent's settings to the native layer) and listens to the agent's events. Purchase
 * and RestoreCompletedTransactions ask the native layer. A completed purchase, or a Ninjacelerator
 * that a restore reports as owned, grants what DataManager keeps for that product id: the coins
 * of StoreKitPackagesCoins at its index in defaultPackagesIDs, or NinjaceleratePurchased at the
 * Ninjacelerator's index. A failed or cancelled purchase grants nothing.
 */
using UnityEngine;

public class AppleIAP
{
	AppleIAP() {}
	static AppleIAP _instance = null;

	public static AppleIAP Instance()
	{
		if (_instance == null)
		{
			_instance = new AppleIAP();

			AppleIAPAgent.OnPurchaseCompleted += _instance.PurchaseCompleted;
			AppleIAPAgent.OnOwnedItemReported += _instance.OwnedItemReported;
			AppleIAPAgent.OnPurchaseFailed += _instance.PurchaseFailed;
			AppleIAPAgent.OnPurchaseCancelled += _instance.PurchaseCancelled;
			AppleIAPIOS.Instance();
		}

		return _instance;
	}

	public void Purchase(string productId)
	{
		AppleIAPIOS.Instance().Purchase(productId);
	}

	public void RestoreCompletedTransactions()
	{
		AppleIAPIOS.Instance().RestoreCompletedTransactions();
	}

	void PurchaseCompleted(AppleIAPReceipt receipt)
	{
		int index = System.Array.IndexOf(DataManager.Instance.defaultPackagesIDs, receipt.productId);

		if (index < 0)
		{
			return;
		}

		if (index == GameManager.Instance.indexOfNinjacelerator)
		{
			DataManager.Instance.NinjaceleratePurchased();
		}
		else
		{
			DataManager.Instance.DecreaseCoins(-DataManager.Instance.StoreKitPackagesCoins[index]);
		}
	}

	// Coin packs are consumed when bought; only the Ninjacelerator is owned and comes back.
	void OwnedItemReported(AppleIAPReceipt receipt)
	{
		int index = System.Array.IndexOf(DataManager.Instance.defaultPackagesIDs, receipt.productId);

		if (index >= 0 && index == GameManager.Instance.indexOfNinjacelerator && !DataManager.Instance.isNinjacelerateDone)
		{
			DataManager.Instance.NinjaceleratePurchased();
		}
	}

	void PurchaseFailed(string productId, string err)
	{
		Debug.Log("AppleIAP: purchase of " + productId + " failed: " + err);
	}

	void PurchaseCancelled(string productId)
	{
		Debug.Log("AppleIAP: purchase of " + productId + " cancelled");
	}
}
