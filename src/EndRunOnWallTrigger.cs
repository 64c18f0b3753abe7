/*
 * Ends the player's wall run when the player enters this trigger while in the "RunningOnWall"
 * state. The exit point is runEndPoint's world position.
 */
using UnityEngine;

public class EndRunOnWallTrigger : MonoBehaviour {
    public Transform runEndPoint;

	public void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player" && GameManager.Instance.Player.currentState.Name == "RunningOnWall")
        {
            // runEndPoint must be assigned. Entering in any other state does nothing.
            GameManager.Instance.Player.EndRunOnWall(runEndPoint.position);
        }
	}

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
        }
    }
}
