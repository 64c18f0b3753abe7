/*
 * Holds a lazily created singleton. On first access it looks up the active object named
 * AppleIAPAgent, trims that agent's receipt URL and, unless the agent is disabled, passes its
 * settings to native init. Initialize can also be called directly and does nothing off iOS.
 * Purchase and RestoreCompletedTransactions pass on to the native layer, likewise only on iOS.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class AppleIAPIOS
{
	[DllImport ("__Internal")]
	static extern void _em_AppleIAP_Init
    (
        string productIds
        , bool shouldShowSpinner
        , bool verifyReceiptFromDevice
        , string serverReceiveReceiptURL
		);

	[DllImport ("__Internal")]
	static extern void _em_AppleIAP_Purchase(string productId);

	[DllImport ("__Internal")]
	static extern void _em_AppleIAP_RestoreCompletedTransactions();

	bool _isIAPSupported = false;
	public bool IsIAPSupported { set { _isIAPSupported = value; } }

	AppleIAPIOS() {}
	static AppleIAPIOS _instance = null;
	/// <summary>
	/// Also used by AppleIAPAgent to split the native callback messages it receives.
	/// </summary>
	static string _itemDelimiter = "|||";
	public static string ItemDelimiter { get { return _itemDelimiter; } }

	void GrabConfigFromAgent()
	{
		if (_instance == null)
		{
			return;
		}

		GameObject agentObject = GameObject.Find("AppleIAPAgent");
		
		if (agentObject != null)
		{
			AppleIAPAgent agent = agentObject.GetComponent<AppleIAPAgent>();
			if (agent != null)
			{
				if (agent.serverReceiveReceiptURL != string.Empty)
				{
					agent.serverReceiveReceiptURL = agent.serverReceiveReceiptURL.Trim();
				}

				if (!agent.disabled)
				{
					Initialize(agent.productIds, agent.showSpinner, agent.verifyReceiptFromDevice, agent.serverReceiveReceiptURL);
				}
			}
		}
	}

	public static AppleIAPIOS Instance()
	{
		if (_instance == null)
		{
			_instance = new AppleIAPIOS();

			_instance.GrabConfigFromAgent();
		}

		return _instance;
	}
	
	public void Initialize
    (
        string[] productIds
        , bool shouldShowSpinner
        , bool verifyReceiptFromDevice
        , string serverReceiveReceiptURL
		)
	{
		if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer) return;

		if (productIds == null)
		{
			productIds = new string[0];
		}
		
		if (serverReceiveReceiptURL == null)
		{
			serverReceiveReceiptURL = string.Empty;
		}

		string productIDList = "";
            	
		// The delimiter goes only between ids, so {"a","b"} gives "a|||b" and an empty array gives
		// an empty string.
		for (int ctr = 0; ctr < productIds.Length; ctr++)
		{
			productIDList += productIds[ctr];
			
			if (ctr < productIds.Length - 1)
			{
				productIDList += _itemDelimiter;
			}
		}

        _em_AppleIAP_Init(productIDList, shouldShowSpinner, verifyReceiptFromDevice, serverReceiveReceiptURL);
	}

	public void Purchase(string productId)
	{
		if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer) return;

		_em_AppleIAP_Purchase(productId);
	}

	public void RestoreCompletedTransactions()
	{
		if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer) return;

		_em_AppleIAP_RestoreCompletedTransactions();
	}

	public void onDestroy()
	{
	}
}
