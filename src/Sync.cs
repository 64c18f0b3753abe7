/*
 * Each LateUpdate, after the Update calls, copies toSync's world position and rotation so this
 * object follows it.
 */
using UnityEngine;

public class Sync : MonoBehaviour {

    public Transform toSync;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
        
        transform.position = toSync.position;
		transform.rotation = toSync.rotation;
	}
}
