/*
 * Tests how the in-app purchase agent turns native messages into its events. Listen starts the
 * game on a platform and subscribes one handler to each static event, each appending a readable
 * line to events. It runs the action, steps the engine once so that queued messages are delivered,
 * and then always unsubscribes. Messages go through Engine.SendNativeMessage to the object named
 * AppleIAPAgent, so lines appear in send order. Test parallelisation is off for the assembly
 * because the events and the engine are shared static state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IAPPluginTests
{
	readonly List<string> events = new List<string>();

	static string Receipt(AppleIAPReceipt r)
	{
		// This renders every parsed receipt field, using "no date" when there is no time, so that
		// one string comparison checks the whole receipt.
		return r.productId + " " + (r.transactionDate.HasValue ? r.transactionDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "no date") + " " + r.transactionId + " " + r.quantity + " " + r.data;
	}

	/// <summary>Starts the game on the platform and records every event the agent raises, until the action has run.</summary>
	void Listen(string platform, Action run)
	{
		RunJobsTests.Start(RunJobsTests.Prefs(), false, platform);
		AppleIAPAgent.OnIAPSupported_Delegate supported = s => events.Add("supported " + s);
		AppleIAPAgent.OnItemDataReady_Delegate ready = () => events.Add("item data ready");
		AppleIAPAgent.OnItemDataFailed_Delegate dataFailed = e => events.Add("item data failed " + e);
		AppleIAPAgent.OnOwnedItemReported_Delegate owned = r => events.Add("owned " + Receipt(r));
		AppleIAPAgent.OnPurchaseCompleted_Delegate completed = r => events.Add("completed " + Receipt(r));
		AppleIAPAgent.OnPurchaseFailed_Delegate failed = (p, e) => events.Add("purchase failed " + p + " " + e);
		AppleIAPAgent.OnPurchaseCancelled_Delegate cancelled = p => events.Add("purchase cancelled " + p);
		AppleIAPAgent.OnItemAlreadyOwned_Delegate alreadyOwned = p => events.Add("already owned " + p);
		AppleIAPAgent.OnPurchaseCancelledByApple_Delegate byApple = p => events.Add("cancelled by Apple ID " + p);
		AppleIAPAgent.OnCompletedTransactionsRestored_Delegate restored = () => events.Add("restored");
		AppleIAPAgent.OnCompletedTransactionsFailedToRestore_Delegate restoreFailed = e => events.Add("restore failed " + e);
		AppleIAPAgent.OnReceiptPosted_Delegate posted = (p, r) => events.Add("receipt posted " + p + " " + r);
		AppleIAPAgent.OnReceiptFailedToPost_Delegate postFailed = (p, r) => events.Add("receipt failed " + p + " " + r);
		AppleIAPAgent.OnIAPSupported += supported;
		AppleIAPAgent.OnItemDataReady += ready;
		AppleIAPAgent.OnItemDataFailed += dataFailed;
		AppleIAPAgent.OnOwnedItemReported += owned;
		AppleIAPAgent.OnPurchaseCompleted += completed;
		AppleIAPAgent.OnPurchaseFailed += failed;
		AppleIAPAgent.OnPurchaseCancelled += cancelled;
		AppleIAPAgent.OnItemAlreadyOwned += alreadyOwned;
		AppleIAPAgent.OnPurchaseCancelledByApple += byApple;
		AppleIAPAgent.OnCompletedTransactionsRestored += restored;
		AppleIAPAgent.OnCompletedTransactionsFailedToRestore += restoreFailed;
		AppleIAPAgent.OnReceiptPosted += posted;
		AppleIAPAgent.OnReceiptFailedToPost += postFailed;
		try
		{
			run();
			// SendNativeMessage only queues a message for the next frame, so without this step
			// events would stay empty.
			Engine.Step();
		}
		finally
		{
			// The handlers capture this instance's list, so they are removed even when the action
			// throws, which keeps later tests from writing into it.
			AppleIAPAgent.OnIAPSupported -= supported;
			AppleIAPAgent.OnItemDataReady -= ready;
			AppleIAPAgent.OnItemDataFailed -= dataFailed;
			AppleIAPAgent.OnOwnedItemReported -= owned;
			AppleIAPAgent.OnPurchaseCompleted -= completed;
			AppleIAPAgent.OnPurchaseFailed -= failed;
			AppleIAPAgent.OnPurchaseCancelled -= cancelled;
			AppleIAPAgent.OnItemAlreadyOwned -= alreadyOwned;
			AppleIAPAgent.OnPurchaseCancelledByApple -= byApple;
			AppleIAPAgent.OnCompletedTransactionsRestored -= restored;
			AppleIAPAgent.OnCompletedTransactionsFailedToRestore -= restoreFailed;
			AppleIAPAgent.OnReceiptPosted -= posted;
			AppleIAPAgent.OnReceiptFailedToPost -= postFailed;
		}
	}

	static void Native(string method, string message)
	{
		Engine.SendNativeMessage("AppleIAPAgent", method, message);
	}

	[Fact]
	public void EachNativeMessageRaisesItsEventWithTheParsedValues()
	{
		Listen("IPhonePlayer", () => {
			Native("_IAPbool", "true");
			Native("_IAPItemDataReady", "");
			Native("_IAPitemDataFailedWithError", "no network");
			// Fields are separated by "|||": product, transaction time, transaction id, quantity
			// and data.
			Native("_IAPitemReported", "p2|||1700000000|||t2|||1|||data");
			Native("_IAPcompleteProductPurchase", "p1|||1700000000|||t1|||2|||data");
			Native("_IAPproductPurchasedFailedWithError", "p1|||declined");
			Native("_IAPproductPurchaseCancelled", "p1");
			Native("_IAPproductAlreadyOwned", "p3");
			Native("_IAPpurchaseCancelledByAppleId", "p4");
			Native("_IAPrestoreTransactionsComplete", "");
			Native("_IAPrestoreTransactionFailedWithError", "offline");
			// Receipt text is URL-decoded, so "+" becomes a space and "%21" becomes "!".
			Native("_IAPreceiptPosted", "p1|||ok+done%21");
			Native("_IAPreceiptFailedToPost", "p1|||server+down");
		});
		Assert.Equal(new[] {
			"supported True", "item data ready", "item data failed no network", "owned p2 2023-11-14 22:13:20 t2 1 data", "completed p1 2023-11-14 22:13:20 t1 2 data",
			"purchase failed p1 declined", "purchase cancelled p1", "already owned p3", "cancelled by Apple ID p4",
			"restored", "restore failed offline", "receipt posted p1 ok done!", "receipt failed p1 server down" }, events);
	}

	[Fact]
	public void MoreCoinsPackFailsUnpaidGrantingNothingAndAProductTheAgentDoesNotListFailsUnknown()
	{
		// The game starts with 300 stars, and the failed pack must leave the counter at 300.
		GameHost host = RunJobsTests.Launch(300);
		List<string> failed = new List<string>();
		AppleIAPAgent.OnPurchaseFailed_Delegate onFailed = (p, e) => failed.Add(p + " " + e);
		AppleIAPAgent.OnPurchaseFailed += onFailed;
		try
		{
			foreach (string command in new[] { "press MainMenu StoreClicked", "wait 1", "press StoreMenu GetMoreCoinsClicked", "wait 1", "press MoreCoinsMenu CoinsPackage1Clicked" })
				host.Execute(command);
			// A product that the agent does not list fails with "Unknown product".
			AppleIAP.Instance().Purchase("other_product");
			// Failures arrive as messages on later frames, so the host waits until both have been
			// reported.
			RunJobsTests.WaitUntil(host, () => failed.Count == 2);
		}
		finally { AppleIAPAgent.OnPurchaseFailed -= onFailed; }
		Assert.Equal(new[] { "stars_pack_1 Payment not made: no store on this machine", "other_product Unknown product" }, failed);
		Assert.Contains("MoreCoinsMenu/coinsCounter: 300", host.Show());
	}

	[Fact]
	public void OffIOSTheAgentDisablesItselfAndRelaysNothing()
	{
		Listen("OSXEditor", () => {
			// Off iOS the agent object is gone, so messages addressed to it are dropped and no
			// event is raised.
			Assert.Null(GameObject.Find("AppleIAPAgent"));
			Native("_IAPbool", "true");
			Native("_IAPrestoreTransactionsComplete", "");
		});
		Assert.Empty(events);
	}

	[Fact]
	public void MessagesMissingTheirPartsRaiseNothingAndLooseValuesParseLeniently()
	{
		Listen("IPhonePlayer", () => {
			// Item and purchase messages need five parts, and failure and receipt messages need
			// two; each of the next five messages is short, so none of them raises an event.
			Native("_IAPitemReported", "p1|||1700000000|||t1|||1");
			Native("_IAPcompleteProductPurchase", "p1|||1700000000|||t1|||2");
			Native("_IAPproductPurchasedFailedWithError", "p1 declined");
			Native("_IAPreceiptPosted", "p1");
			Native("_IAPreceiptFailedToPost", "p1");
			// The boolean is trimmed and compared without regard to case, so " TRUE " is true and
			// anything else, such as "yes", is false.
			Native("_IAPbool", " TRUE ");
			Native("_IAPbool", "yes");
			// A time that is not a number gives no date and a quantity that is not a number gives
			// 0, but the message is still raised.
			Native("_IAPitemReported", "p1|||soon|||t1|||many|||data");
		});
		Assert.Equal(new[] { "supported True", "supported False", "owned p1 no date t1 0 data" }, events);
	}
}
