/*
 * At startup, scales the object's x and y to the screen's pixel width and height, keeping z.
 */
using UnityEngine;

public class ScaleToScreenSizeScript : MonoBehaviour {

    void Awake()
    {
       gameObject.transform.localScale = new Vector3(Screen.width, Screen.height, gameObject.transform.localScale.z);
    }
}
