/// <summary>
/// One power-up's store record; purchaseCount indexes its per-upgrade-level value arrays.
/// </summary>
public struct PowerUpsData
{
	public PowerUpTypes type;
	public int purchaseCount;
	public int purchaseAmout;
}
