/*
 * Sets one axis of the object's local scale to a given size plus a border on each side, and keeps
 * an optional right border sprite aligned after x changes.
 */
using UnityEngine;

public class UpdateScaleScript : MonoBehaviour {
    public Vector3 orignalScale;
    public Vector3 boarders;
    public GameObject RightBorderSprite;
    
    public void UpdateXScale(float scaleVal)
    {
        // The border is added on both sides: scaleVal 100 with boarders.x 5 gives an x scale of
        // 110.
        gameObject.transform.localScale = new Vector3(scaleVal + boarders.x * 2, gameObject.transform.localScale.y, gameObject.transform.localScale.z);

        if (RightBorderSprite != null)
        {
            // Uses the new x scale: at x 0, scale 110 and border sprite width 10, the sprite goes
            // to 0 - 110 + 5 = -105.
            RightBorderSprite.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x-gameObject.transform.localScale.x+RightBorderSprite.gameObject.transform.localScale.x/2,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
        }
     }
    public void UpdateYScale(float scaleVal)
    {
        // Y and Z take the same rule as X, without moving any border sprite.
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, scaleVal + boarders.y * 2, gameObject.transform.localScale.z);
    }
    public void UpdateZScale(float scaleVal)
    {
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, scaleVal + boarders.z * 2);
    }

}
