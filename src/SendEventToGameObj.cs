/*
 * Forwards click, hover, press and release events to an assigned receiver as configurable message
 * names; a null or empty name turns that event off.
 */
using UnityEngine;

public class SendEventToGameObj : MonoBehaviour
{
    public GameObject EventReceiver;
    public string OnClickEventToCall, OnMouseOverEventToCall, OnMouseOutEventToCall, OnPressEventToCall, OnReleaseEventToCall;
    public int indexToSend;
    /// <summary>
    /// Click, hover and release send indexToSend, so several buttons can share one receiver method
    /// and be told apart by index.
    /// </summary>
    void OnClick()
    {
        if (EventReceiver != null)
        {
            if (OnClickEventToCall != null && OnClickEventToCall != string.Empty)
            {
                // DontRequireReceiver means a misspelled or missing method name does nothing
                // instead of logging an error.
                EventReceiver.SendMessage(OnClickEventToCall, indexToSend, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnMouseOver()
    {
        if (EventReceiver != null)
        {
            if (OnMouseOverEventToCall != null && OnMouseOverEventToCall != string.Empty)
            {
                EventReceiver.SendMessage(OnMouseOverEventToCall, indexToSend, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnMouseOut()
    {
        if (EventReceiver != null)
        {
            if (OnMouseOutEventToCall != null && OnMouseOutEventToCall != string.Empty)
            {
                EventReceiver.SendMessage(OnMouseOutEventToCall, indexToSend, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Press is the only event that passes the press state instead of the index.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (EventReceiver != null)
        {
            if (OnPressEventToCall != null && OnPressEventToCall != string.Empty)
            {
                // The receiver gets isDown as true on press and false on release, so one method
                // can handle both.
                EventReceiver.SendMessage(OnPressEventToCall, isDown, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnRelease()
    {
        if (EventReceiver != null)
        {
            if (OnReleaseEventToCall != null && OnReleaseEventToCall != string.Empty)
            {
                EventReceiver.SendMessage(OnReleaseEventToCall, indexToSend, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
