/*
 * Snaps the camera behind the player: with SmoothFollow disabled, it copies the player's facing,
 * backs off by SmoothFollow.distance and looks at the player, then re-enables SmoothFollow.
 */
using UnityEngine;

public class ResetCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Reset(){

		transform.gameObject.GetComponent<SmoothFollow>().enabled = false;
		transform.forward = GameManager.Instance.PlayerGO.transform.forward;
		
		// A player at (0,0,10) facing +z with distance 5 puts the camera at (0,0,5).
		transform.position = GameManager.Instance.PlayerGO.transform.position - transform.forward * transform.gameObject.GetComponent<SmoothFollow>().distance;
		
		transform.LookAt( GameManager.Instance.PlayerGO.transform.position ); 

		transform.gameObject.GetComponent<SmoothFollow>().enabled = true;
	}
}
