/*
 * Destroys its GameObject on the first frame after lifeTime seconds have passed since Awake.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

	public float lifeTime;
	private float timeSpawned;

	// Use this for initialization
	void Awake(){

		timeSpawned = Time.time;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Time.time > timeSpawned + lifeTime){

			Destroy( gameObject );
		}

	}
}
