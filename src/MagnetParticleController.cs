/*
 * Drives one magnet particle. While throbbing, it grows to maxScale and shrinks back to its start
 * scale, turning a degree per frame. After a random 0.2–0.6 s it resets its scale and slides
 * toward its parent's origin, destroying its GameObject within 1 unit.
 */
using UnityEngine;

public class MagnetParticleController : MonoBehaviour {

	public float throbbingSpeed = 3.0f;

	bool isThrobbing = false;
	
	bool isBeingAbsorbed = false;

	public float absorptionSpeed = 2.0f;

	Vector3 normalScale;

	public float maxScale = 2.0f;

	Vector3 targetPosition = Vector3.zero;
	int direction = 1;

	void Start () {


		normalScale = transform.localScale;

		transform.LookAt( Camera.mainCamera.transform );
	}
	
	// Update is called once per frame
	void Update () {

		if( isThrobbing ){

			// With start scale 1, maxScale 2 and throbbingSpeed 3, each half of the pulse takes
			// about a third of a second.
			if( transform.localScale.x >= maxScale){
				direction = -1;
			}else if( transform.localScale.x < normalScale.x ){
				direction = 1;
			}

			transform.localScale += new Vector3( 1,1,1 ) * direction * Time.deltaTime * throbbingSpeed;

			transform.Rotate(Vector3.forward, (direction) * 1,Space.Self);
		}

		if(isBeingAbsorbed){

			transform.localPosition += ( Vector3.zero - transform.localPosition ).normalized * Time.deltaTime * absorptionSpeed;

			// The distance is measured to the parent's local origin, so the particle must be
			// parented, as MagnetParticleEffect does.
			if( Vector3.Distance( transform.localPosition, Vector3.zero) <= 1 ){

				Destroy( gameObject );
			}

		}
	}

	public void StartThrobbing(){

		isThrobbing = true;

		Invoke("GetAbsorbed", Random.Range( 0.2f , 0.6f) );
	}

	public void StopThrobbing(){

		isThrobbing = false;
	}

	public void GetAbsorbed(){

		targetPosition = transform.parent.position;

		StopThrobbing();

		transform.localScale = normalScale;

		isBeingAbsorbed = true;
	}

	public void Destroy(){
		Destroy( this );
	}
}
