/*
 * Keeps this object alive across scene loads by marking it at Start.
 */
using UnityEngine;

public class PersistentObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
