/*
 * When the player enters mid trick jump, this sends it Jump so it jumps again.
 */
using UnityEngine;

public class PlayerActivateJump : MonoBehaviour
{
	bool jumpTriggered = false;
	bool jumpActivated = false;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Playr	player = other.GetComponent<Playr>();
			if(player.IsDoingTrickJump())
			{
				other.SendMessage("Jump");
				Debug.Log("=======>>>>>>>>>>>Jumping again!");
			}
		}
	}
	
	void Jump()
	{
		jumpTriggered = true;
	}
}
