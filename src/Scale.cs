/*
 * Moves lerpVal back and forth between about 0 and 1 at scaleSpeed per second. It fades the
 * _TintColor alpha between minAlpha and maxAlpha and scrolls the texture's vertical offset along
 * with it.
 */
using UnityEngine;

public class Scale : MonoBehaviour {

    public float scaleSpeed;
    public float minScale;
    public float maxScale;
    Vector3 minScaleVec;
    Vector3 maxScaleVec;
    float lerpVal;
    float lerpDir;
    
    public float minAlpha;
    public float maxAlpha;
    float currentAlpha;
    Color startColor;

	// Use this for initialization
	void Start () {
        lerpVal = 0f;
        lerpDir = 1f;
        startColor = renderer.material.GetColor("_TintColor");
        currentAlpha = minAlpha;
	}
	
	// Update is called once per frame
	void Update () {
        minScaleVec = new Vector3(minScale, minScale, minScale);
        maxScaleVec = new Vector3(maxScale, maxScale, maxScale);
        lerpVal += (lerpDir*scaleSpeed * Time.deltaTime);
        // The direction flips only after lerpVal has crossed a bound: at 0.98 with a 0.05 step it
        // reaches 1.03 before heading back.
        if (lerpVal < 0f || lerpVal > 1f)
        {
            lerpDir *= -1;
        }

        currentAlpha = Mathf.Lerp(minAlpha, maxAlpha, lerpVal);


        renderer.material.SetColor("_TintColor", new Color(startColor.r, startColor.g, startColor.b, currentAlpha));
        renderer.material.mainTextureOffset = new Vector2(1f, lerpVal);
        

	}
}
