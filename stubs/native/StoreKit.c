// Stand-in for the native StoreKit layer that the Apple IAP plugin imports from "__Internal"
// (src/AppleIAPIOS.cs). Built into lib__Internal.so by Native.targets. There is no store
// on this machine, so it answers unpaid: init keeps the product ids it is given and reports IAP
// supported and item data ready with no items; a purchase of one of those ids fails unpaid, one of
// any other id fails as an unknown product, and a restore completes with nothing owned. Nothing ever
// completes a purchase or reports an owned item, so the spinner, receipt-verification flag and
// receipt URL go unused. Answers go out through UnitySendMessage, which calls the callback the
// engine stand-in registers (NativeBridge.cs).
#include <stdio.h>
#include <string.h>

typedef void (*SendMessageCallback)(const char *objectName, const char *method, const char *message);

static SendMessageCallback sendMessage = 0;
static int initialized = 0;
static char products[4096]; // "|||id1|||id2|||": each id init was given, between delimiters

void UnityStub_SetSendMessage(SendMessageCallback callback)
{
	sendMessage = callback;
}

static void UnitySendMessage(const char *objectName, const char *method, const char *message)
{
	if (sendMessage)
	{
		sendMessage(objectName, method, message);
	}
}

void _em_AppleIAP_Init(const char *productIds, int shouldShowSpinner, int verifyReceiptFromDevice, const char *serverReceiveReceiptURL)
{
	initialized = 1;
	snprintf(products, sizeof products, "|||%s|||", productIds ? productIds : "");
	UnitySendMessage("AppleIAPAgent", "_IAPbool", "true");
	UnitySendMessage("AppleIAPAgent", "_IAPItemDataReady", "");
}

// The agent reads "productId|||error".
void _em_AppleIAP_Purchase(const char *productId)
{
	char message[1024];
	char listed[1024];

	snprintf(listed, sizeof listed, "|||%s|||", productId ? productId : "");
	snprintf(message, sizeof message, "%s|||%s", productId ? productId : "",
		!initialized ? "Store not initialized" : strstr(products, listed) ? "Payment not made: no store on this machine" : "Unknown product");
	UnitySendMessage("AppleIAPAgent", "_IAPproductPurchasedFailedWithError", message);
}

void _em_AppleIAP_RestoreCompletedTransactions(void)
{
	if (initialized)
	{
		UnitySendMessage("AppleIAPAgent", "_IAPrestoreTransactionsComplete", "");
	}
	else
	{
		UnitySendMessage("AppleIAPAgent", "_IAPrestoreTransactionFailedWithError", "Store not initialized");
	}
}
