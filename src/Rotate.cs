/*
 * Spins the object around its local Y axis by rotSpeed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public int rotSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 1f, 0), (rotSpeed * Time.deltaTime));
	}
}
