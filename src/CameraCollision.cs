/*
 * Each frame, moves the camera along its forward axis toward a set distance from the player,
 * shortening it when geometry lies between the player and the intended spot.
 */
using UnityEngine;

// This script pushes the camera closer to reduce chance of seeing through walls
public class CameraCollision : MonoBehaviour {
	//the different distances used
	private float distance;

	//This is a public variable so it can be obtained from the smooth follow script in the editor window
	public Transform player;

	//Minimum distance of the camera to player(eg after a collision)
	public float minDistance = 1.0f;

	//Maximum distance of the camera to player
	public float maxDistance = 4.0f;

	//controls how smoothly the camera pushes in and out
	public float smooth = 10.0f;

	//Awake is used to initialize any variables or game state
	void Awake(){
	}

	void Update()
	{
		//create a vector representing the intended distance of the camera infront of the player
		Debug.Log ("Camera.Fwd: " + transform.forward);
		// TransformPoint reads the vector in the player's local space, so the target follows the
		// player's rotation and scale; player must be assigned.
		Vector3 CamTarget = player.TransformPoint(transform.forward * maxDistance);
		RaycastHit objhit;

		//cast a ray from the player to the camera target position
		if(Physics.Linecast(player.position, CamTarget, out objhit))
		{
			// A hit shortens the distance to the hit point, kept within minDistance and
			// maxDistance; with no hit the full maxDistance is used.
			distance = Mathf.Clamp(objhit.distance, minDistance, maxDistance);
		}

		//compare that distance to our current distance and use the different between the current and target distance
		//multiplied by the time to get
		else
			distance = maxDistance;

		// Covers a fraction deltaTime*smooth of the remaining gap each frame: at 60 fps with
		// smooth 10, that is about a sixth.
		transform.localPosition = Vector3.Lerp(transform.localPosition, transform.forward * distance, Time.deltaTime * smooth);	
	}
}
