/*
 * Debug OnGUI buttons that spawn prefabs as children of this object.
 */
using UnityEngine;

public class DebugCollision : MonoBehaviour {
	
	public GameObject PowerUprefab;
	public GameObject ObstaclePrefab;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if (GUILayout.Button("Create Obstacle"))
		{
			GameObject temp = Instantiate(ObstaclePrefab, Vector3.zero, Quaternion.identity) as GameObject;
			temp.transform.parent = transform;
			// BroadcastMessage reaches this object and every child, including the new obstacle.
			// DontRequireReceiver avoids an error when nothing handles the message.
			BroadcastMessage("ApplyPositionUpdate",SendMessageOptions.DontRequireReceiver);
		}
		
		if (GUILayout.Button("Create Obstacle 2"))
		{
			// The second and third obstacle buttons spawn 10 and 25 units along negative Z.
			GameObject temp = Instantiate(ObstaclePrefab, -Vector3.forward * 10, Quaternion.identity) as GameObject;
			temp.transform.parent = transform;
			BroadcastMessage("ApplyPositionUpdate",SendMessageOptions.DontRequireReceiver);
		}
		
		if (GUILayout.Button("Create Obstacle 2"))
		{
			GameObject temp = Instantiate(ObstaclePrefab, -Vector3.forward * 25, Quaternion.identity) as GameObject;
			temp.transform.parent = transform;
			BroadcastMessage("ApplyPositionUpdate",SendMessageOptions.DontRequireReceiver);
		}
		
		if (GUILayout.Button("Create Powerup"))
		{
			// The power-up spawns one unit above the origin and triggers no broadcast.
			GameObject go = Instantiate(PowerUprefab, Vector3.up, Quaternion.identity) as GameObject;
			go.transform.parent = transform;
		}
	}
}
