using System.Collections.Generic;
using UnityEngine;
using UnityStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IAPAgentTests
{
	[Fact]
	public void NativePurchaseMessageBecomesOnPurchaseCompletedOnlyWithFiveParts()
	{
		new GameHost().Start(new GameHost.Options { PrefsPath = System.IO.Path.GetTempFileName() });
		List<AppleIAPReceipt> receipts = new List<AppleIAPReceipt>();
		AppleIAPAgent.OnPurchaseCompleted_Delegate handler = r => receipts.Add(r);
		AppleIAPAgent.OnPurchaseCompleted += handler;
		try
		{
			Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "p1|||1700000000|||t1|||2|||data");
			Engine.Step();
			Assert.Single(receipts);
			Assert.Equal("p1", receipts[0].productId);
			Assert.Equal(new System.DateTime(2023, 11, 14, 22, 13, 20), receipts[0].transactionDate);
			Assert.Equal("t1", receipts[0].transactionId);
			Assert.Equal(2, receipts[0].quantity);
			Assert.Equal("data", receipts[0].data);

			Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "p1|||1700000000|||t1|||2");
			Engine.Step();
			Assert.Single(receipts);
		}
		finally { AppleIAPAgent.OnPurchaseCompleted -= handler; }
	}
}
