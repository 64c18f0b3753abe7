/*
 * Defines an obstacle that trips the player instead of killing: a touch calls Playr.Trip, which
 * counts the trip through TripHandlerScript. Like any obstacle, it leaves a protected player alone.
 */
using UnityEngine;

public class TripObstacle : Obstacle
{
	protected override void OnPickup(GameObject player)
	{
		if (!IsPlayerProtected)
			GameManager.Instance.Player.Trip();
	}
}
