/*
 * Finds a receiver object by name in Awake and forwards trigger enter, stay and exit events to it
 * as named messages.
 */
using UnityEngine;

public class OnTriggerSendEventToObjectByNameScript : MonoBehaviour
{
    public string EventReciverObj;
    public string EventOnEnter, EventOnStay, EventOnExit;
    public TextMesh Text;
    GameObject EventToSendObj;


    void Awake()
    {
        // The lookup runs once, so an object with that name created after Awake is never found,
        // and EventToSendObj stays null.
        EventToSendObj = GameObject.Find(EventReciverObj);
    }
    void OnTriggerEnter(Collider other)
    {
        if (EventToSendObj != null && EventOnEnter != string.Empty)
        {
            // Only enter events are limited to colliders tagged "Player"; stay and exit events are
            // forwarded for any collider.
            if (other.tag == "Player")
            {
                Debug.Log("Other : " + other.name);
                EventToSendObj.SendMessage(EventOnEnter, Text.text, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (EventToSendObj != null && EventOnExit != string.Empty)
        {
            // Exit passes the other collider's tag instead of the text, so the receiver can tell
            // which object left.
            EventToSendObj.SendMessage(EventOnExit, other.gameObject.tag, SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (EventToSendObj != null && EventOnStay != string.Empty)
        {
            // Stay fires on every physics step while a collider remains inside and resends the
            // TextMesh text each time.
            EventToSendObj.SendMessage(EventOnStay, Text.text, SendMessageOptions.DontRequireReceiver);
        }
    }
}
