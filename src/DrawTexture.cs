/*
 * Holds a texture in refImage; its Start and Update are empty.
 */
using UnityEngine;

public class DrawTexture : MonoBehaviour {

    public Texture refImage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
