/*
 * A tap skips the current countdown number, but only while yesBtn is active.
 */
using UnityEngine;

public class TapToNextCounterScript : MonoBehaviour
{
    public CountDownScript countDownRef;
    public GameObject yesBtn;

    public void OnClick()
    {
        // active is the object's own flag, so yesBtn must be assigned, and the tap is ignored
        // while it is hidden.
        if (yesBtn.active)
        {
            countDownRef.SpeedUp();
        }
    }
}
