/*
 * On entry, this gives the player a random jump animation and this obstacle's position; on exit it
 * restores the default.
 */
using UnityEngine;

public class PlayerAnimationsChange : MonoBehaviour
{
	public AnimationClip[] playerJumpAnimation;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && playerJumpAnimation.Length > 0)
		{
			// The int Range excludes its max, so index runs 0 to Length-1.
			int	index = Random.Range(0, playerJumpAnimation.Length);
			other.SendMessage("SetJumpAnimation", playerJumpAnimation[index], SendMessageOptions.DontRequireReceiver);
			other.SendMessage("SetObstacleWorldPos", this.transform.position);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			other.SendMessage("ResetJumpAnimToDefault", SendMessageOptions.DontRequireReceiver);
		}
	}
}
