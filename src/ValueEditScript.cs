/*
 * Lets one SetValue call drive a label, slider, filled sprite, on/off switch or bouncing label,
 * chosen by ObjectType on this object.
 */
using UnityEngine;

public enum ValueEditObjects
{
    Text,ScrollValue,FilledSprite,onOffButton,BounceIncrease
}

public class ValueEditScript : MonoBehaviour
{
    public ValueEditObjects ObjectType;
    UILabel uiLableRef;
    UISlider uiSliderRef;
    UIFilledSprite uiFilledSpriteRef;
    onOffScript onOffScriptRef;

    void Awake()
    {
        // Every supported component is looked up, so only the one matching ObjectType needs to
        // exist on the object.
        uiLableRef = gameObject.GetComponent<UILabel>();
        uiSliderRef = gameObject.GetComponent<UISlider>();
        uiFilledSpriteRef = gameObject.GetComponent<UIFilledSprite>();
        onOffScriptRef = gameObject.GetComponent<onOffScript>();
    }
    /// <summary>
    /// Value is unboxed by exact type: strings for Text and BounceIncrease, float for ScrollValue
    /// and FilledSprite, bool for onOffButton; a boxed int or double given where a float is
    /// expected throws InvalidCastException.
    /// </summary>
    public void SetValue(object Value)
    {
        switch (ObjectType)
        {
            case ValueEditObjects.Text:
                uiLableRef.text = (string)Value;
                break;
            case ValueEditObjects.ScrollValue:
                uiSliderRef.sliderValue = (float)Value;
                break;
            case ValueEditObjects.FilledSprite:
                uiFilledSpriteRef.fillAmount = (float)Value;
                break;
            case ValueEditObjects.onOffButton:
                // Setting the property, not the field, so onOffScript repositions the switch and
                // raises its onChange.
                onOffScriptRef.onOffStatus = (bool)Value;
                break;
            case ValueEditObjects.BounceIncrease:
                uiLableRef.text = (string)Value;
                // The text is set before the message, so a BounceTweenScript on this object
                // bounces with the new value shown.
                gameObject.SendMessage("Bounce", SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
