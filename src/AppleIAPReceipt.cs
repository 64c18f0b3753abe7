/*
 * Plain data holder for one parsed purchase or owned-item report.
 */
using System;

public class AppleIAPReceipt
{
	public string productId = string.Empty;
	public Nullable<DateTime> transactionDate = null;
	public string transactionId = string.Empty;
	public int quantity = 0;
	public string data = string.Empty;
}
