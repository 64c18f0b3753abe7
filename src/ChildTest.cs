/*
 * A MonoBehaviour whose Start and Update are empty.
 */
using UnityEngine;

public class ChildTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
