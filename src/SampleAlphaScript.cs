/*
 * Each frame, copies another widget's alpha onto this widget while keeping this widget's own RGB.
 */
using UnityEngine;

public class SampleAlphaScript : MonoBehaviour
{
    UIWidget thisLable;

    public UIWidget followAlphaSprite;

    void Awake()
    {
        if (thisLable == null)
        {
            thisLable = gameObject.GetComponent<UIWidget>();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // followAlphaSprite must be assigned, and this object must have a UIWidget, or this line
        // fails every frame.
        thisLable.color = new Color(thisLable.color.r, thisLable.color.g, thisLable.color.b, followAlphaSprite.color.a);
    }
}
