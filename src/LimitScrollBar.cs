/*
 * Snaps a UIScrollBar to fully off or fully on when clicked and reports the result through
 * onChange.
 */
using UnityEngine;

public class LimitScrollBar : MonoBehaviour
{
    public delegate void LimitScrollBarDelegate(bool status);
    public LimitScrollBarDelegate onChange;
    UIScrollBar scrollBarRef;

    void Awake()
    {
        scrollBarRef = this.gameObject.GetComponent<UIScrollBar>();
    }
    void OnClick()
    {
        // A value of exactly 0.5 snaps to 0 and reports false.
        if (scrollBarRef.scrollValue > 0.5)
        {
            scrollBarRef.scrollValue = 1;
            if (onChange != null)
            {
                onChange(true);
            }
        }
        else
        {
            scrollBarRef.scrollValue = 0;
            if (onChange != null)
            {
                onChange(false);
            }
        }
    }

    /// <summary>
    /// Sets the bar without raising onChange, so listeners are not notified.
    /// </summary>
    public void SetValue(bool isOn)
    {
        scrollBarRef.scrollValue = (isOn) ? 1 : 0;
    }
}
