/*
 * Defines a power-up pickup on the track. Picking it up starts PowerUpType for the time that the
 * store's upgrade level (its purchase count) gives in valuesPerUpgradeLevel. The mega coin is not
 * timed: PowerUpsManager does nothing for it, so the pickup pays that many stars itself.
 */
using UnityEngine;

public class PowerUp : InteractiveItem
{
	public PowerUpTypes PowerUpType;

	// Indexed by the purchase count: seconds the power-up lasts, or the stars a mega coin pays.
	public float[] valuesPerUpgradeLevel;

	protected override void OnPickup(GameObject player)
	{
		float value = valuesPerUpgradeLevel[DataManager.Instance.GetPowerUpData(PowerUpType).purchaseCount];

		if (PowerUpType == PowerUpTypes.MegaCoin)
		{
			DataManager.Instance.IncreaseCoins((int)value);
			SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.GetMegaStar, false);
		}
		else
		{
			if (PowerUpType == PowerUpTypes.Invisibility)
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ShadowGet, false);
			PowerUpsManager.Instance.PickedPowerUp(PowerUpType, value);
		}
		Destroy(gameObject);
	}
}
