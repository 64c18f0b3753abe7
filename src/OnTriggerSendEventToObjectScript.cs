/*
 * Forwards trigger events to an assigned receiver as named messages and tracks whether a collider
 * tagged "Player" is inside.
 */
using UnityEngine;

public class OnTriggerSendEventToObjectScript : MonoBehaviour
{
    public GameObject EventReciverObj;
    public string EventOnEnter, EventOnStay, EventOnExit;
    public bool havePlayerInPagoda;

    void OnTriggerEnter(Collider other)
    {
        // The enter message carries no argument and is sent for any collider; only the tag check
        // below limits which colliders change the flag.
        if (EventReciverObj != null && EventOnEnter != string.Empty)
        {
            EventReciverObj.SendMessage(EventOnEnter, SendMessageOptions.DontRequireReceiver);
            if (other.gameObject.tag == "Player")
            {
                // havePlayerInPagoda is updated only inside the event checks, so with an empty
                // event name for a phase that phase never changes the flag.
                havePlayerInPagoda = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (EventReciverObj != null && EventOnExit != string.Empty)
        {
            // Exit sends the leaving collider's tag, and only a "Player" exit clears the flag.
            EventReciverObj.SendMessage(EventOnExit, other.gameObject.tag, SendMessageOptions.DontRequireReceiver);
            if (other.gameObject.tag == "Player" )
            {
               havePlayerInPagoda = false;
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (EventReciverObj != null && EventOnStay != string.Empty)
        {
            EventReciverObj.SendMessage(EventOnStay, SendMessageOptions.DontRequireReceiver);
            if (other.gameObject.tag == "Player")
            {
                // Stay sets the flag again on each step, so the flag can recover if an exit was
                // handled for another overlapping Player collider.
                havePlayerInPagoda = true;
            }
        }
    }
}
