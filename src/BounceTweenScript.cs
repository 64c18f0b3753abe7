/*
 * Plays this object's UITweener forward and then in reverse as one bounce, and can deactivate the
 * object once the bounce ends.
 */
using UnityEngine;

public class BounceTweenScript : MonoBehaviour
{
    public bool disableAfterBounce;

    private UITweener _thisTween;
    private UITweener thisTween
    {
        get
        {
            if (_thisTween == null)
            {
                _thisTween = gameObject.GetComponent<UITweener>();
            }
            return _thisTween;
        }
    }
    public bool atMaxBounce;

    /// <summary>
    /// Clearing atMaxBounce first means the next TweenFinished marks the forward leg as done and
    /// starts the reverse leg.
    /// </summary>
    public void Bounce()
    {
        atMaxBounce = false;
        thisTween.Play(true);
    }
    public void TweenFinished()
    {
        // Finishes alternate: the first sets atMaxBounce and reverses, and the second clears it
        // and ends the bounce.
        atMaxBounce = !atMaxBounce;

        if (atMaxBounce)
        {
            thisTween.Play(false);
        }
        else
        {
            if (disableAfterBounce)
            {
                gameObject.SetActiveRecursively(false);
            }
        }
    }

    public void ResetValue()
    {
        gameObject.GetComponent<UILabel>().text = "0";
    }
}
