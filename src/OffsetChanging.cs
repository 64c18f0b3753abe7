/*
 * Scrolls the main texture offset of this renderer's material on X and Y independently, each axis
 * either wrapping from min to max or bouncing between them. Each axis keeps a lerp factor that
 * grows by its speed times frame time, and the factor maps into minOffset to maxOffset. The
 * resulting pair is written to _MainTex every frame.
 */
using UnityEngine;

public class OffsetChanging : MonoBehaviour {

    Material offsetMat;
    public float xSpeed;
    public float ySpeed;
    public float maxOffset;
    public float minOffset;
    float xOffsetVal;
    float yOffsetVal;
    float xOffsetLerpVal;
    float yOffsetLerpVal;
    float startTime;

    public bool xOffsetChange;
    public bool xOffsetPingPong;
    public bool yOffsetChange;
    public bool yOffsetPingPong;

	// Use this for initialization
	void Start () {
        // Reading renderer.material gives this renderer its own material instance, so the offset
        // changes do not reach other objects sharing the material.
        offsetMat = renderer.material;
        startTime = Time.realtimeSinceStartup;
        xOffsetLerpVal = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        if (xOffsetChange && !xOffsetPingPong)
        {
            xOffsetVal = Mathf.Lerp(minOffset, maxOffset, xOffsetLerpVal);
            xOffsetLerpVal += xSpeed * Time.deltaTime;
            // In wrap mode the factor restarts at 0 once it passes 1; at speed 0.5 a full sweep
            // takes two seconds.
            if (xOffsetLerpVal > 1f)
            {
                xOffsetLerpVal = 0f;
            }
        }
        else if (xOffsetChange && xOffsetPingPong)
        {
            xOffsetVal = Mathf.Lerp(minOffset, maxOffset, xOffsetLerpVal);
            xOffsetLerpVal += xSpeed * Time.deltaTime;
            // Ping-pong mode reverses by negating xSpeed itself, so the public field's sign
            // changes at run time.
            if (xOffsetLerpVal < 0f || xOffsetLerpVal > 1f)
            {
                xOffsetLerpVal = Mathf.Clamp(xOffsetLerpVal, 0f, 1f);
                xSpeed *= -1;
            }
        }
        if (yOffsetChange && !yOffsetPingPong)
        {
            yOffsetVal = Mathf.Lerp(minOffset, maxOffset, yOffsetLerpVal);
            yOffsetLerpVal += ySpeed * Time.deltaTime;
            if (yOffsetLerpVal > 1f)
            {
                yOffsetLerpVal = 0f;
            }
        }
        else if (yOffsetChange && yOffsetPingPong)
        {
            yOffsetVal = Mathf.Lerp(minOffset, maxOffset, yOffsetLerpVal);
            yOffsetLerpVal += ySpeed * Time.deltaTime;
            if (yOffsetLerpVal < 0f || yOffsetLerpVal > 1f)
            {
                yOffsetLerpVal = Mathf.Clamp(yOffsetLerpVal, 0f, 1f);
                ySpeed *= -1;
            }
        }
        
        offsetMat.SetTextureOffset("_MainTex", new Vector2(xOffsetVal, yOffsetVal));
	}
}
