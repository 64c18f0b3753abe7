/*
 * Empty component: its Start and Update contain no code.
 */
using UnityEngine;

public class FogBackground : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
