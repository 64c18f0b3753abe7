/*
 * Shows one of two objects depending on a flag and passes a title and a detail text to two
 * ValueEditScript targets.
 */
using UnityEngine;

public class ConditionBasedObjectEnablerScript : MonoBehaviour {
    public GameObject trueEnablerObject;
    public GameObject falseEnablerObject;
    public ValueEditScript titleObject;
    public ValueEditScript detailObject;
    private int _index;
    public bool DebugIstrue;

    public int index
    {
        get
        {
            return _index;
        }
        set
        {
            _index =  value;
        }
    }
    public void SetValue(bool isTrue, string title, string detail)
    {
        DebugIstrue = isTrue;

        if (trueEnablerObject != null)
        {
            // Each enabler object is optional, but titleObject and detailObject are used without
            // null checks, so both must be assigned.
            NGUITools.SetActive(trueEnablerObject.gameObject, isTrue);
        }

        if (falseEnablerObject != null)
        {
            NGUITools.SetActive(falseEnablerObject.gameObject, !isTrue);
        }

        titleObject.SetValue(title);
        detailObject.SetValue(detail);
    }
}
