/*
 * Moves an object in a straight line between two local positions at a fixed rate, then deactivates
 * this script's own object one second after arriving.
 */
using UnityEngine;

public class TranslatePositionScript : MonoBehaviour
{
    private bool translating;
    private Vector3 startPos,endPos;
    private GameObject obj;
    private float speed, currentDisance;
    /// <summary>
    /// Calling this again during a move restarts it from the new start position with progress 0.
    /// </summary>
    public void SimpleTranslate(GameObject translatingObject, Vector3 startPosition, Vector3 endPosition, float translateSpeed)
    {
        startPos = startPosition;
        endPos = endPosition;
        obj = translatingObject;
        speed = translateSpeed;
        currentDisance = 0;
        translating = true;
    }

    void Update()
    {
        if (translating)
        {
            // currentDisance is progress from 0 to 1; once it reaches 1 the object snaps to endPos
            // so overshoot never shows.
            if (currentDisance >= 1)
            {
                translating = false;
                obj.transform.localPosition = endPos;
                // The object deactivated is the one holding this script, not obj, unless the two
                // are the same.
                Invoke("DisableGameObject", 1f);
            }
            else
            {
                obj.transform.localPosition = startPos + (endPos - startPos) * currentDisance;
                // Progress grows by speed per second, so speed 2 reaches 1 in about 0.5 s; the
                // position is set before the increment, so the last lerp frame is short of endPos.
                currentDisance += speed * Time.deltaTime;
            }
        }
    }

    void DisableGameObject()
    {
        gameObject.SetActiveRecursively(false);
    }
    void OnGUI()
    {
        // An on-screen test button moves this object from y 5 to y -4 at speed 2.
        if (GUI.Button(new Rect(0, Screen.height / 2, 100, 50), "Translate"))
        {
            SimpleTranslate(gameObject, new Vector3(0, 5, 0), new Vector3(0, -4, 0), 2);
        }
    }
}
