/*
 * Drives an on/off switch made from a draggable clipped panel and two marker objects, and reports
 * each change through onChange.
 */
using UnityEngine;

public class onOffScript : MonoBehaviour
{
    public delegate void onOffDelegate(bool status);

    public onOffDelegate onChange;
    UIPanel uiPanalRef;
    private UIDraggablePanel uiDragPanalRef;
    public GameObject onObject;
    public GameObject offObject;
    public float rangeToChange;
    bool _onOffStatus;
    /// <summary>
    /// Every set repositions the switch and calls onChange, even when the value has not changed, so
    /// listeners must not set it back inside the callback.
    /// </summary>
    public bool onOffStatus
    {
        set
        {
            _onOffStatus = value;

            positionScroll(_onOffStatus);

            if (onChange != null)
            {
                onChange(value);
            }
        }
        get
        {
            return _onOffStatus;
        }
    }
    void Start()
    {
        // The guard makes later calls cheap once the panel is found, but without a UIPanel the
        // lookups run again on every call.
        if (uiPanalRef == null)
        {
            uiPanalRef = gameObject.GetComponent<UIPanel>();
            uiDragPanalRef = gameObject.GetComponent<UIDraggablePanel>();
            
            // The off marker's x position replaces any inspector value of rangeToChange, so it is
            // the distance the panel scrolls to show off.
            rangeToChange = offObject.transform.localPosition.x;

            Debug.Log("onOffScript::Start:Position : " + rangeToChange);
        }
    }
     private void ScrollReleased(bool isDown)
    {
         if ( uiPanalRef != null )
         {
              // While pressed, both markers are shown so the whole switch is visible during the
              // drag.
              if( isDown )
              {
                   offObject.SetActiveRecursively( true );
                   onObject.SetActiveRecursively( true );
              }
              else
              {
                   // On release the panel's scroll offset is compared with a midpoint: off x 100
                   // and clip width 200 give (100 + 50) / 2 = 75, so a panel at x -60 (offset 60)
                   // snaps on.
                   if ( ( uiPanalRef.transform.localPosition.x * -1 ) < ( offObject.transform.localPosition.x + ( uiPanalRef.clipRange.z - ( offObject.transform.localPosition.x ) ) / 2 ) / 2 )
                   {
                        onOffStatus = true;
                   }
                   else
                   {
                        onOffStatus = false;
                   } 
              }
         }

    }
    

    void positionScroll(bool currentState)
     {
        // Calling Start first lets the property be set before Unity has run Start, because it
        // fills the references and rangeToChange.
        Start();
        Debug.Log("onOffScript : CurrentState : "+currentState);
           if( currentState )
           {
                onObject.SetActiveRecursively( true );
                offObject.SetActiveRecursively( false );
                // On shows onObject and scrolls the panel to 0.
                uiDragPanalRef.SetValue( 0 );
           }
           else
           { 
                offObject.SetActiveRecursively( true );
                onObject.SetActiveRecursively( false );

                uiDragPanalRef.SetValue(rangeToChange);
                // Off moves this object left by rangeToChange, so the off marker lines up with
                // where the on state sits.
                gameObject.transform.localPosition = new Vector3(-rangeToChange, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
                
                // Other components on this object can stay in step by handling SetXTransform; none
                // is required.
                gameObject.SendMessage( "SetXTransform" , rangeToChange , SendMessageOptions.DontRequireReceiver );
           }
     }
}
