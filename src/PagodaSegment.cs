/*
 * Singleton found on first access. When the Player-tagged object leaves its trigger and the
 * tutorial is off, it calls CutSceneCameraScript.PagodaSegmentExit. playerSpawningPoint is exposed
 * for other code to read.
 */
using UnityEngine;

public class PagodaSegment : MonoBehaviour{

	private static PagodaSegment _instance = null;
	
	public static PagodaSegment Instance {
		get {
			if( _instance == null ){
				_instance = GameObject.FindObjectOfType( typeof( PagodaSegment ) ) as PagodaSegment;
			}
			
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerExit( Collider other ){
		
		if( other.gameObject.tag == "Player" && !DataManager.Instance.isTutorialOn){

			CutSceneCameraScript.instance.PagodaSegmentExit( other.gameObject.tag );
		}
	}

	public Transform playerSpawningPoint;
}
