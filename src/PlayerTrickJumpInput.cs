/*
 * Hands this object to an entering player as its jump event handler, and on exit asks the player
 * to allow jump input again.
 */
using UnityEngine;

public class PlayerTrickJumpInput : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			other.SendMessage("SetJumpEventHandler",gameObject,SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "Player")
		{
			other.SendMessage("AllowJumpInput",SendMessageOptions.DontRequireReceiver);
		}
	}
}
