/*
 * Trigger volume that replaces the player's jump height with its own while the player is inside,
 * optionally slowing jump speed, then restores the saved height on exit.
 */
using UnityEngine;

public class PlayerJumpHeightChange : MonoBehaviour {
	float prevHeight;
	
	public float height = 2;
	public bool reduceSpeedWhenJumping = true;
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			PlayerController playerJump = other.gameObject.GetComponent<PlayerController>();
			// Saved so exit can restore it; re-entering before exit would overwrite it.
			prevHeight=playerJump.jumpHeight;
			
			playerJump.SetJumpHeight(height);
			
			if(reduceSpeedWhenJumping)
			{
				playerJump.ReduceJumpSpeed(true);
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.tag == "Player")
		{
			PlayerController playerJump = other.gameObject.GetComponent<PlayerController>();
			playerJump.SetJumpHeight(prevHeight);
			playerJump.ReduceJumpSpeed(false);
		}
	}
}
