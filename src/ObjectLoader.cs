/*
 * At start, spawns objToLoad unless a GameObject named "Testing(Clone)" already exists in the
 * scene.
 */
using UnityEngine;

public class ObjectLoader : MonoBehaviour {
	
	public GUISkin testingSkin;
	
	public Transform objToLoad;
	
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.Find("Testing(Clone)");
		if(go == null)
		Instantiate(objToLoad);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
