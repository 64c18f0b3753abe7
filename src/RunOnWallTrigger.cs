/*
 * Opens the wall run beside a wall: while the player is inside this trigger, a swipe toward
 * wallSide starts a run from runStartPoint to runEndPoint (PlayerController.EnableRunOnWallInput).
 * Leaving the trigger closes it again.
 */
using UnityEngine;

public class RunOnWallTrigger : MonoBehaviour
{
	public enum WallSide
	{
		LeftSide,
		RightSide
	}

	public WallSide wallSide;
	public Transform runStartPoint;
	public Transform runEndPoint;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
			GameManager.Instance.PlayerController.EnableRunOnWallInput(wallSide, runStartPoint.position, runEndPoint.position);
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
			GameManager.Instance.PlayerController.DisableRunOnWallInput();
	}
}
