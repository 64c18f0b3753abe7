/*
 * When a tween finishes, waits disableAfterTime seconds, then deactivates the object and destroys
 * it if destroyObj is set; ResetTweens restarts the scale and position tweens for reuse.
 */
using UnityEngine;
using System.Collections;

public class DisableAfterTween : MonoBehaviour {
    public float disableAfterTime;
    public bool destroyObj;
    public TweenScale scaleTweener;
    public TweenPositionWithRange positionTweener;

    void Start()
    {
    }

    void TweenFinished()
    {
        StartCoroutine(DisableObject());
    }

    IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(disableAfterTime);
        ResetObject();
    }

    /// <summary>
    /// Deactivation happens before the optional Destroy, so the object is already hidden when the
    /// destroy request is made.
    /// </summary>
    public void ResetObject()
    {
        gameObject.SetActiveRecursively(false);
        if (destroyObj)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The method name matches the "ResetTweens" message sent by FlyingCoinGeneratorScript;
    /// unassigned tweeners are skipped, and each assigned one restarts from its start and plays
    /// forward.
    /// </summary>
    public void ResetTweens()
    {
        if (scaleTweener != null)
        {
            scaleTweener.Reset();
            scaleTweener.Toggle();
            scaleTweener.Play(true);
            scaleTweener.enabled = true;
        }
        if(positionTweener != null)
        {
            positionTweener.Reset();
            positionTweener.Toggle();
            positionTweener.Play(true);
            positionTweener.enabled = true;
        }
    }
}
