/*
 * Singleton found on first access. Each frame it follows mainCam in x and z at a fixed height of
 * 1, so the sky stays centred on the camera.
 */
using UnityEngine;

public class MySkybox : MonoBehaviour {
	
	private static MySkybox _instance = null;

	public static MySkybox Instance {
		get {
			if( _instance == null ){
				_instance = GameObject.FindObjectOfType( typeof( MySkybox ) ) as MySkybox;
			}
			
			return _instance;
		}
	}

	public Transform mainCam;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(mainCam != null)
		{
			var cameraforward = new Vector3( mainCam.forward.x, 0, mainCam.forward.z );

			transform.position = new Vector3( mainCam.position.x, 1 , mainCam.position.z );
		}
	}
}
