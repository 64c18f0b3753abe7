/*
 * At start, sets the Animation component to loop without autoplay, and each frame stores the
 * object's screen position as projected by the main camera.
 */
using UnityEngine;
using System.Collections;

public class AnimationPlayer : MonoBehaviour {

    private ArrayList animations = new ArrayList();
    private int currentAnim;
    private Vector3 screenpos;

	// Use this for initialization
	void Start () {
        animation.playAutomatically = false;
        animation.wrapMode = WrapMode.Loop;		
	}
	
	// Update is called once per frame
	void Update () {
       screenpos = Camera.mainCamera.WorldToScreenPoint(gameObject.transform.position);
	}
}
