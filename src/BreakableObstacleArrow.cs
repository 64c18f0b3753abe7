/*
 * Loops an arrow marker downward: it slides down at animSpeed units per second and snaps back to
 * its start once it is more than deltaY below it, so with 0.9 and 0.7 a cycle takes about 1.3 s.
 * The arrow stays active only in the playingTutorial state or while the saved BrokenVaseCount is
 * under 5.
 */
using UnityEngine;

public class BreakableObstacleArrow : MonoBehaviour {

	//deltaY represents the total height that we want to cover
	public float deltaY = .9f;
	//speed of animation
	float animSpeed = 0.7f;

	private Vector3 startPos;

	void Awake(){

		startPos = transform.localPosition;
	}

	// Use this for initialization
	void Start (){

		int brokenVaseCounter = 0;
		if(PlayerPrefs.HasKey("BrokenVaseCount")){
			
			brokenVaseCounter = PlayerPrefs.GetInt ("BrokenVaseCount");
			
		}else{
			
			brokenVaseCounter = 0;
		}

		if((GameManager.Instance.currentState != null && GameManager.Instance.currentState.Name == "playingTutorial") || brokenVaseCounter < 5){


			gameObject.SetActiveRecursively (true);
		}else{

			gameObject.SetActiveRecursively (false);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
		if(transform.localPosition.y < startPos.y - deltaY){

			transform.localPosition = startPos;

		}else{

			transform.localPosition += Vector3.down * animSpeed * Time.deltaTime;
		}



	}
}
