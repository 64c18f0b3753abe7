/*
 * Blocks tripping input while the player is inside this volume and restores it on exit; Stay
 * re-blocks it if it was re-enabled meanwhile.
 */
using UnityEngine;

public class DisableTrippingTrigger : MonoBehaviour
{
		void OnTriggerEnter (Collider other)
		{
				if (other.gameObject.tag == "Player") {
						GameManager.Instance.PlayerController.DisableTrippingInput ();
				}
		}

		void OnTriggerStay (Collider other)
		{
				if (other.gameObject.tag == "Player" && GameManager.Instance.PlayerController.IsTrippingEnable) {
						GameManager.Instance.PlayerController.DisableTrippingInput ();
				}
		}

		void OnTriggerExit (Collider other)
		{
				if (other.gameObject.tag == "Player") {
						GameManager.Instance.PlayerController.EnableTrippingInput ();
				}
		}
}
