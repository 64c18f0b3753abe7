/*
 * Sends a pair of values to up to two ValueEditScript targets and picks item descriptions by
 * index; each target is optional.
 */
using UnityEngine;

public class MultipleDataHandlerScript : MonoBehaviour
{
    public ValueEditScript floatValueObject;
    public ValueEditScript TextValueObject;
    public ValueEditScript ItemDescriptionObject;
    public bool FloatIsSlider;
    public string[] Descriptions;

    float valToSet;
    public void SetValue(float val1, float val2)
    {
        if (floatValueObject != null)
        {
            if (FloatIsSlider)
            {
                // A slider target is given the boxed float itself, because ValueEditScript casts
                // it straight to float for its ScrollValue and FilledSprite modes.
                floatValueObject.SetValue(val1);
            }
            else
            {
                floatValueObject.SetValue(val1.ToString());
            }
        }
        if (TextValueObject != null)
        {
            // A second value of exactly 0 is shown as the text "FULL"; any other value is shown as
            // its number, for example 2.5 as "2.5".
            if (val2 == 0)
            {
                TextValueObject.SetValue("FULL");
            }
            else
            {
                TextValueObject.SetValue(val2.ToString());
            }
        }
    }

    public void SetValue(string val1, string val2)
    {
        if (floatValueObject != null)
        {
            floatValueObject.SetValue(val1);
        }
        if (TextValueObject != null)
        {
            TextValueObject.SetValue(val2);
        }
    }

    public void SetItemDescription(int index)
    {
        // Only the upper bound is checked, so index must not be negative; null entries leave the
        // current description in place.
        if (Descriptions.Length > index)
        {
            if (Descriptions[index] != null)
            {
                ItemDescriptionObject.SetValue(Descriptions[index]);
            }
        }
    }
}
