/// <summary>
/// Value pairing a utility type with its purchaseAmount and purchasedCount.
/// </summary>
public struct UtilitiesData
{
	public UtilitiesTypes type;
	public int purchaseAmount;
	public int purchasedCount;
}
