/*
 * Counts a UILabel down from startCounterValue, replaying the tween for each number, and
 * deactivates itself and calls CountDownFinishedDelegate when the count reaches stopCounterValue.
 */
using UnityEngine;

public class CountDownScript : MonoBehaviour
{
    public delegate void countDelegate();
    public countDelegate CountDownFinishedDelegate;

    private UILabel _LableRef;

    private int counter;

    public int startCounterValue;
    public int stopCounterValue;


    public UILabel LableRef
    {
        get
        {
            if (_LableRef == null)
            {
                _LableRef = gameObject.GetComponent<UILabel>();
                // The first label access also resets counter, but StartCountDown sets it again
                // right before using it.
                counter = startCounterValue;
            }
            return _LableRef;
        }
    }

    private UITweener _TweenRef;

    private UITweener TweenRef
    {
        get
        {
            if (_TweenRef == null)
            {
                _TweenRef = gameObject.GetComponent<UITweener>();
            }

            return _TweenRef;
        }
    }

    public void StartCountDown()
    {
        // With start 3 and stop 0 the label shows 3, 2, 1; the finish after 1 brings the counter
        // to 0, which ends the countdown instead of showing it.
        counter = startCounterValue;
        Debug.Log("CountDownScript:StartCountDown");
        ShowCountDown();
    }

    void ShowCountDown()
    {
        LableRef.text = counter.ToString();
        ResetTween();
        TweenRef.Play(true);
    }

    void ResetTween()
    {
        // The tween is reset and toggled before each Play(true), so each number restarts the tween
        // rather than continuing the last one.
        TweenRef.Reset();
        TweenRef.Toggle();
    }

    void TweenFinished()
    {
        counter -= 1;

        if (counter != stopCounterValue)
        {
            ShowCountDown();
        }
        else
        {
            // The object is deactivated before the delegate runs, so a listener may reactivate it
            // or start a new countdown.
            gameObject.SetActiveRecursively(false);
            if (CountDownFinishedDelegate != null)
            {
                CountDownFinishedDelegate();
            }
        }
    }
    /// <summary>
    /// Treats the current number as finished at once, skipping the rest of its tween.
    /// </summary>
    public void SpeedUp()
    {
        TweenFinished();
    }
}
