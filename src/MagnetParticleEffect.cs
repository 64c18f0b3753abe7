/*
 * While enabled, spawns particlePlane copies around itself: particleCount at once on enable, then
 * two more every 0.25 s. Each copy is parented here and set throbbing, so it later drifts back to
 * this point.
 */
using UnityEngine;

public class MagnetParticleEffect : MonoBehaviour {

	public GameObject particlePlane;

	float lastSpawnTime;

	GameObject particleGO;

	public int particleCount = 5;

	void Start () {
	
	}

	void OnEnable () {

		for(int i =0; i < particleCount; i++)
		{
			particleGO = Instantiate( particlePlane, transform.position + GetRandomPosition(), Quaternion.identity ) as GameObject;

			particleGO.GetComponent<MagnetParticleController>().StartThrobbing();

			particleGO.transform.parent = transform;

			lastSpawnTime = Time.time;
		}

	}
	
	// Update is called once per frame
	void Update () {

		if( Time.time > lastSpawnTime + 0.25f) {
		
			
			for(int i =0; i < 2; i++)
			{
				particleGO = Instantiate( particlePlane, transform.position + GetRandomPosition(), Quaternion.identity ) as GameObject;
				
				particleGO.GetComponent<MagnetParticleController>().StartThrobbing();
				
				particleGO.transform.parent = transform;

				lastSpawnTime = Time.time;
			}
			
		}
	}

	public float minY;
	public float maxY;
	
	public float minMagnitude;
	public float maxMagnitude;
	
	

	public float minZ;
	public float maxZ;

	/// <summary>
	/// Picks a direction in the upper half of a vertical plane, with x in [-1,1] and y in [0,1],
	/// scaled to a length between minMagnitude and maxMagnitude. When the player faces mostly along
	/// x, the horizontal part goes to z instead, so the spread stays across the player's heading.
	/// </summary>
	Vector3 GetRandomPosition(){

		float xValue = Random.Range( -1.0f, 1.0f); 

		float yValue = Random.Range( 0.0f, 1.0f);

		float zValue = 0; 

		float magnitude = Random.Range( minMagnitude, maxMagnitude);

		if( GameManager.Instance != null ){
			if( Mathf.Abs(GameManager.Instance.PlayerGO.transform.forward.x) >= .5f ){
				return new Vector3( zValue, yValue, xValue).normalized * magnitude;
			}
		}

		return new Vector3( xValue, yValue, zValue).normalized * magnitude;

	}
}
