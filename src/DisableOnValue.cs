/*
 * When enabled, hides the label and its background if the label text is exactly "0".
 */
using UnityEngine;

public class DisableOnValue : MonoBehaviour
{
    public UILabel thisLable;
    public UISprite thisLableBg;
    public string val;

    void OnEnable()
    {
        if (thisLable.text == "0")
        {
            thisLable.gameObject.SetActiveRecursively(false);
            thisLableBg.gameObject.SetActiveRecursively(false);
        }
    }
}
