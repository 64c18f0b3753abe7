/*
 * Receives callbacks from the native purchase layer as string messages on this component and
 * raises matching static events for the game. On iOS, Awake keeps the object alive across scene
 * loads and renames it after its type so AppleIAPIOS can find it by name. When the agent is
 * disabled, or when running off iOS, Awake deactivates both this object and any AppleIAPListener
 * object. The public fields are configuration that AppleIAPIOS reads the first time its Instance()
 * is called. Messages with several values are split on AppleIAPIOS.ItemDelimiter and checked for
 * enough parts; null or short messages raise no event.
 */
using UnityEngine;
using System;

public class AppleIAPAgent : MonoBehaviour
{
	/// <summary>
	/// When true on iOS, Awake deactivates this object and AppleIAPIOS skips native initialization.
	/// </summary>
	public bool disabled = false;
	/// <summary>
	/// Joined in this order with the delimiter into one string for native init.
	/// </summary>
	public string[] productIds = new string[0];
	public bool showSpinner = true;
	public bool verifyReceiptFromDevice = false;
	/// <summary>
	/// Trimmed by AppleIAPIOS before it is passed to native init.
	/// </summary>
	public string serverReceiveReceiptURL = string.Empty;

	public delegate void OnIAPSupported_Delegate(bool isSupported);
	/// <summary>
	/// Every event keeps its subscribers in a static delegate field, so subscriptions are shared by
	/// all agents and outlive scene loads. A null field means no subscribers, which each callback
	/// checks before invoking, and handlers run synchronously inside the callback.
	/// </summary>
	public static event OnIAPSupported_Delegate OnIAPSupported
	{
		add { OnIAPSupported_Handler += value; }
		remove { OnIAPSupported_Handler -= value; }
	}
	static OnIAPSupported_Delegate OnIAPSupported_Handler;
	
	public delegate void OnItemDataReady_Delegate();
	public static event OnItemDataReady_Delegate OnItemDataReady
	{
		add { OnItemDataReady_Handler += value; }
		remove { OnItemDataReady_Handler -= value; }
	}
	static OnItemDataReady_Delegate OnItemDataReady_Handler;
	
	public delegate void OnItemDataFailed_Delegate(string err);
	public static event OnItemDataFailed_Delegate OnItemDataFailed
	{
		add { OnItemDataFailed_Handler += value; }
		remove { OnItemDataFailed_Handler -= value; }
	}
	static OnItemDataFailed_Delegate OnItemDataFailed_Handler;
	
	public delegate void OnOwnedItemReported_Delegate(AppleIAPReceipt receipt);
	public static event OnOwnedItemReported_Delegate OnOwnedItemReported
	{
		add { OnOwnedItemReported_Handler += value; }
		remove { OnOwnedItemReported_Handler -= value; }
	}
	static OnOwnedItemReported_Delegate OnOwnedItemReported_Handler;
	
	public delegate void OnPurchaseCompleted_Delegate(AppleIAPReceipt receipt);
	public static event OnPurchaseCompleted_Delegate OnPurchaseCompleted
	{
		add { OnPurchaseCompleted_Handler += value; }
		remove { OnPurchaseCompleted_Handler -= value; }
	}
	static OnPurchaseCompleted_Delegate OnPurchaseCompleted_Handler;
	
	public delegate void OnPurchaseFailed_Delegate(string productId, string err);
	public static event OnPurchaseFailed_Delegate OnPurchaseFailed
	{
		add { OnPurchaseFailed_Handler += value; }
		remove { OnPurchaseFailed_Handler -= value; }
	}
	static OnPurchaseFailed_Delegate OnPurchaseFailed_Handler;
	
	public delegate void OnPurchaseCancelled_Delegate(string productId);
	public static event OnPurchaseCancelled_Delegate OnPurchaseCancelled
	{
		add { OnPurchaseCancelled_Handler += value; }
		remove { OnPurchaseCancelled_Handler -= value; }
	}
	static OnPurchaseCancelled_Delegate OnPurchaseCancelled_Handler;
	
	public delegate void OnItemAlreadyOwned_Delegate(string productId);
	public static event OnItemAlreadyOwned_Delegate OnItemAlreadyOwned
	{
		add { OnItemAlreadyOwned_Handler += value; }
		remove { OnItemAlreadyOwned_Handler -= value; }
	}
	static OnItemAlreadyOwned_Delegate OnItemAlreadyOwned_Handler;
	
	public delegate void OnPurchaseCancelledByApple_Delegate(string productId);
	public static event OnPurchaseCancelledByApple_Delegate OnPurchaseCancelledByApple
	{
		add { OnPurchaseCancelledByApple_Handler += value; }
		remove { OnPurchaseCancelledByApple_Handler -= value; }
	}
	static OnPurchaseCancelledByApple_Delegate OnPurchaseCancelledByApple_Handler;
	
	public delegate void OnCompletedTransactionsRestored_Delegate();
	public static event OnCompletedTransactionsRestored_Delegate OnCompletedTransactionsRestored
	{
		add { OnCompletedTransactionsRestored_Handler += value; }
		remove { OnCompletedTransactionsRestored_Handler -= value; }
	}
	static OnCompletedTransactionsRestored_Delegate OnCompletedTransactionsRestored_Handler;
	
	public delegate void OnCompletedTransactionsFailedToRestore_Delegate(string err);
	public static event OnCompletedTransactionsFailedToRestore_Delegate OnCompletedTransactionsFailedToRestore
	{
		add { OnCompletedTransactionsFailedToRestore_Handler += value; }
		remove { OnCompletedTransactionsFailedToRestore_Handler -= value; }
	}
	static OnCompletedTransactionsFailedToRestore_Delegate OnCompletedTransactionsFailedToRestore_Handler;
	
	public delegate void OnReceiptPosted_Delegate(string productId, string response);
	public static event OnReceiptPosted_Delegate OnReceiptPosted
	{
		add { OnReceiptPosted_Handler += value; }
		remove { OnReceiptPosted_Handler -= value; }
	}
	static OnReceiptPosted_Delegate OnReceiptPosted_Handler;
	
	public delegate void OnReceiptFailedToPost_Delegate(string productId, string response);
	public static event OnReceiptFailedToPost_Delegate OnReceiptFailedToPost
	{
		add { OnReceiptFailedToPost_Handler += value; }
		remove { OnReceiptFailedToPost_Handler -= value; }
	}
	static OnReceiptFailedToPost_Delegate OnReceiptFailedToPost_Handler;

	/// <summary>
	/// Calls into AppleIAPIOS only on iOS with the agent enabled; Instance() here creates the
	/// singleton if it does not exist yet.
	/// </summary>
	void OnApplicationQuit()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (!disabled)
			{
				AppleIAPIOS.Instance().onDestroy();
			}
		}
	}
	
	void Awake()
	{
		// GameObject.Find returns only active objects, so a listener that is already inactive
		// yields null and is left as it is.
		GameObject listenerObject = GameObject.Find("AppleIAPListener");
		
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (disabled)
			{
				gameObject.SetActive(false);
				if (listenerObject != null)
				{
					listenerObject.SetActive(false);
				}
			
				return;
			}
			
			// Renaming to the type name, AppleIAPAgent, is what lets
			// AppleIAPIOS.GrabConfigFromAgent find this object. DontDestroyOnLoad keeps it and its
			// configuration across scene loads.
			gameObject.name = GetType().ToString();
			DontDestroyOnLoad(this);
		}
		else
		{
			gameObject.SetActive(false); // Disable in Editor too, just in case someone calls a function
			if (listenerObject != null)
			{
				// Cleanup, in case there's another GameObject w/ the wrong name
				listenerObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Compares the trimmed, lowercased text to "true", so " TRUE" counts as supported and any
	/// other text as unsupported. Stores the flag on the AppleIAPIOS singleton, then raises
	/// OnIAPSupported. Ignored off iOS and on null input.
	/// </summary>
	void _IAPbool(string result)
	{
		if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return;
		}
		
		if (result != null)
		{
			bool isSupported = result.Trim().ToLower() == "true";

			AppleIAPIOS.Instance().IsIAPSupported = isSupported;
		
			if (OnIAPSupported_Handler != null)
			{
				OnIAPSupported_Handler(isSupported);
			}
		}
	}
	
	void _IAPItemDataReady()
	{
		if (OnItemDataReady_Handler != null)
		{
			OnItemDataReady_Handler();
		}
	}
	
	void _IAPitemDataFailedWithError(string err)
	{
		if (OnItemDataFailed_Handler != null)
		{
			OnItemDataFailed_Handler(err);
		}
	}
	
	/// <summary>
	/// Expects productId, Unix seconds, transactionId, quantity and data in that order; fewer than
	/// five parts means no receipt and no event. Unparsable seconds leave transactionDate null and
	/// an unparsable quantity leaves 0, so "p1|||x|||t1|||2|||d" gives p1, no date, t1, quantity 2
	/// and data d.
	/// </summary>
	void _IAPitemReported(string result)
	{
		AppleIAPReceipt productRcpt = null;
		
		if (result != null)
		{
			string[] resultArr = result.Split(new string[] { AppleIAPIOS.ItemDelimiter }, StringSplitOptions.None);
			
			if (resultArr.Length > 4)
			{
				productRcpt = new AppleIAPReceipt();
			
				productRcpt.productId = resultArr[0];

				double unixTimestamp;
				if (double.TryParse(resultArr[1], out unixTimestamp))
				{
					productRcpt.transactionDate = ConvertFromUnixTimestamp(unixTimestamp);
				}

				productRcpt.transactionId = resultArr[2];
				productRcpt.data = resultArr[4];
				
				int qty;
				if (int.TryParse(resultArr[3], out qty))
				{
					productRcpt.quantity = qty;
				}
			}
		}
		
		if (OnOwnedItemReported_Handler != null && productRcpt != null)
		{
			OnOwnedItemReported_Handler(productRcpt);
		}
	}
	
	/// <summary>
	/// Uses the same five-part parse as _IAPitemReported but raises OnPurchaseCompleted.
	/// </summary>
	void _IAPcompleteProductPurchase(string result)
	{
		AppleIAPReceipt productRcpt = null;
		
		if (result != null)
		{
			string[] resultArr = result.Split(new string[] { AppleIAPIOS.ItemDelimiter }, StringSplitOptions.None);
			
			if (resultArr.Length > 4)
			{
				productRcpt = new AppleIAPReceipt();
			
				productRcpt.productId = resultArr[0];
				
				double unixTimestamp;
				if (double.TryParse(resultArr[1], out unixTimestamp))
				{
					productRcpt.transactionDate = ConvertFromUnixTimestamp(unixTimestamp);
				}
				
				productRcpt.transactionId = resultArr[2];
				productRcpt.data = resultArr[4];
				
				int qty;
				if (int.TryParse(resultArr[3], out qty))
				{
					productRcpt.quantity = qty;
				}
			}
		}
		
		if (OnPurchaseCompleted_Handler != null && productRcpt != null)
		{
			OnPurchaseCompleted_Handler(productRcpt);
		}
	}
	
	/// <summary>
	/// Needs the productId and the error as the first two parts; a message without the delimiter
	/// raises nothing.
	/// </summary>
	void _IAPproductPurchasedFailedWithError(string result)
	{
		if (result != null)
		{
			string[] resultArr = result.Split(new string[] { AppleIAPIOS.ItemDelimiter }, StringSplitOptions.None);
			
			if (resultArr.Length > 1)
			{
				string productId = resultArr[0];
				string error = resultArr[1];
				
				if (OnPurchaseFailed_Handler != null)
				{
					OnPurchaseFailed_Handler(productId, error);
				}
			}
		}
	}
	
	/// <summary>
	/// Null product ids are dropped rather than passed to handlers.
	/// </summary>
	void _IAPproductPurchaseCancelled(string productId)
	{
		if (productId != null && OnPurchaseCancelled_Handler != null)
		{
			OnPurchaseCancelled_Handler(productId);
		}
	}
	
	void _IAPproductAlreadyOwned(string productId)
	{
		if (productId != null && OnItemAlreadyOwned_Handler != null)
		{
			OnItemAlreadyOwned_Handler(productId);
		}
	}

	void _IAPpurchaseCancelledByAppleId(string productId)
	{
		if (productId != null && OnPurchaseCancelledByApple_Handler != null)
		{
			OnPurchaseCancelledByApple_Handler(productId);
		}
	}
	
	void _IAPrestoreTransactionsComplete()
	{
		if (OnCompletedTransactionsRestored_Handler != null)
		{
			OnCompletedTransactionsRestored_Handler();
		}
	}
	
	/// <summary>
	/// Null is turned into an empty string, so handlers always receive a non-null message.
	/// </summary>
	void _IAPrestoreTransactionFailedWithError(string err)
	{
		if (err == null)
		{
			err = "";
		}
		
		if (OnCompletedTransactionsFailedToRestore_Handler != null)
		{
			OnCompletedTransactionsFailedToRestore_Handler(err);
		}
	}
	
	/// <summary>
	/// The response is decoded as form-encoded text: plus signs become %20 before unescaping, so
	/// "ok+done%21" reaches handlers as "ok done!". Only the first two parts are read.
	/// </summary>
	void _IAPreceiptPosted(string result)
	{
		if (result != null)
		{
			string[] resultArr = result.Split(new string[] { AppleIAPIOS.ItemDelimiter }, StringSplitOptions.None);
			
			if (resultArr.Length > 1)
			{
				string productId = resultArr[0];
				string response = resultArr[1];
				
				if (response != null)
				{
					response = response.Replace("+", "%20");
					response = Uri.UnescapeDataString(response);
				}
				
				if (OnReceiptPosted_Handler != null)
				{
					OnReceiptPosted_Handler(productId, response);
				}
			}
		}
	}
	
	/// <summary>
	/// Parses and decodes exactly like _IAPreceiptPosted but raises OnReceiptFailedToPost.
	/// </summary>
	void _IAPreceiptFailedToPost(string result)
	{
		if (result != null)
		{
			string[] resultArr = result.Split(new string[] { AppleIAPIOS.ItemDelimiter }, StringSplitOptions.None);
			
			if (resultArr.Length > 1)
			{
				string productId = resultArr[0];
				string response = resultArr[1];
				
				if (response != null)
				{
					response = response.Replace("+", "%20");
					response = Uri.UnescapeDataString(response);
				}
				
				if (OnReceiptFailedToPost_Handler != null)
				{
					OnReceiptFailedToPost_Handler(productId, response);
				}
			}
		}
	}

	/// <summary>
	/// Adds the seconds to midnight at the 1970 epoch; AddSeconds keeps fractions to the
	/// millisecond, so 90.5 gives 1 minute 30.5 seconds past it. The result's Kind is Unspecified
	/// even though the count is measured from the UTC epoch.
	/// </summary>
	DateTime ConvertFromUnixTimestamp(double secondsSince1970)
	{
		return new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds( secondsSince1970 );
	}
}
