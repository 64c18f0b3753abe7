/*
 * Defines a star on the track. Segment places it on its strip and ApplyPositionUpdate moves it
 * sideways into the lane of defaultPath, deltaX at right angles to the strip direction fwdVec.
 * KeepLeftLane and KeepRightLane switch its lane. While disablePositionUpdates is set (the star
 * rides a curve point), it does not move itself. While the magnet is on, a star within magnetRange
 * flies to the player. Picking it up fills the bonus meter, adds its value to the run's stars,
 * shows the flying star on the HUD and plays a pickup sound.
 */
using UnityEngine;

public class Coin : InteractiveItem
{
	public AvailablePath.AvailablePathEnum defaultPath = AvailablePath.AvailablePathEnum.Center;
	public float deltaX;
	public Vector3 fwdVec;
	public bool disablePositionUpdates;

	public int value = 1;
	public CoinSpawner.CoinSpawnerLevels coinLevel;
	public float magnetRange = 15f;

	// The sideways offset the star stands at now, so a lane change moves it by the difference.
	float laneOffset;
	bool attracted;
	static int pickupSoundIndex;

	public void ApplyPositionUpdate()
	{
		if (disablePositionUpdates)
			return;

		float newOffset = 0f;
		if (defaultPath == AvailablePath.AvailablePathEnum.Left)
			newOffset = -deltaX;
		else if (defaultPath == AvailablePath.AvailablePathEnum.Right)
			newOffset = deltaX;

		// The right of fwdVec on the ground plane.
		transform.position += new Vector3(fwdVec.z, 0f, -fwdVec.x).normalized * (newOffset - laneOffset);
		laneOffset = newOffset;
	}

	public void KeepLeftLane()
	{
		defaultPath = AvailablePath.AvailablePathEnum.Left;
		ApplyPositionUpdate();
	}

	public void KeepRightLane()
	{
		defaultPath = AvailablePath.AvailablePathEnum.Right;
		ApplyPositionUpdate();
	}

	protected override void Update()
	{
		base.Update();

		if (!PowerUpsManager.Instance.IsMagnetActivated && !attracted)
			return;

		Vector3 toPlayer = GameManager.Instance.PlayerGO.transform.position + Vector3.up * itemHeight - transform.position;
		if (attracted || toPlayer.magnitude < magnetRange)
		{
			attracted = true;
			float step = 2f * GameManager.Instance.PlayerController.Speed * Time.deltaTime;
			transform.position += (toPlayer.magnitude <= step) ? toPlayer : toPlayer.normalized * step;
		}
	}

	protected override void OnPickup(GameObject player)
	{
		// The meter is filled first: the HUD reads it when the star count changes.
		BonusMeter.Instance.FillMeter();
		DataManager.Instance.IncreaseCoins(value);
		MenuManager.Instance.hudRef.ShowFlyingCoin(coinLevel);
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.StarGet1 + pickupSoundIndex, false);
		pickupSoundIndex = (pickupSoundIndex + 1) % 7;
		Destroy(gameObject);
	}
}
