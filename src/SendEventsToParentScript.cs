/*
 * Forwards click, hover, press and release events to the parent object as configurable message
 * names with no arguments, except press, which passes its state.
 */
using UnityEngine;

public class SendEventsToParentScript : MonoBehaviour
{
    public string OnClickEventToCall, OnMouseOverEventToCall, OnMouseOutEventToCall, OnPressEventToCall, OnReleaseEventToCall;
    UIImageButton spriteRef;
    void Start()
    {
        // Cached in Start, so a click before Start runs, or on an object without a UIImageButton,
        // cannot reset the sprite.
        spriteRef = gameObject.GetComponent<UIImageButton>();
    }
    void OnClick()
    {
        if (OnClickEventToCall != null && OnClickEventToCall != string.Empty)
        {
            // The button sprite is reset before the parent is told, so the parent sees the button
            // back in its normal state.
            spriteRef.ResetSprite();
            gameObject.transform.parent.gameObject.SendMessage(OnClickEventToCall, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // A click with no configured message only writes the object's name to the log.
            Debug.Log("testing:" + gameObject.name);
        }
    }

    void OnMouseOver()
    {
        if (OnMouseOverEventToCall != null && OnMouseOverEventToCall != string.Empty)
        {
            // The parent must exist; a root object has no parent transform, so these forwards need
            // the button to sit under one.
            gameObject.transform.parent.gameObject.SendMessage(OnMouseOverEventToCall, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnMouseOut()
    {
        if (OnMouseOutEventToCall != null && OnMouseOutEventToCall != string.Empty)
        {
            gameObject.transform.parent.gameObject.SendMessage(OnMouseOutEventToCall, SendMessageOptions.DontRequireReceiver);
        }
    }

     void OnPress(bool isDown)
    {
        if (OnPressEventToCall != null && OnPressEventToCall != string.Empty)
        {
            // Press passes isDown through so the parent can tell press from release.
            gameObject.transform.parent.gameObject.SendMessage(OnPressEventToCall, isDown, SendMessageOptions.DontRequireReceiver);
        }
    }
     void OnRelease()
     {
         if (OnReleaseEventToCall != null && OnReleaseEventToCall != string.Empty)
         {
             Debug.Log("OnReleased Called");
             // Release logs a line each time before forwarding.
             gameObject.transform.parent.gameObject.SendMessage(OnReleaseEventToCall, SendMessageOptions.DontRequireReceiver);
         }
     }
}
