/*
 * Toggles a gap between solid and open each frame and fades its material alpha when fill gaps
 * should blink. Solid means a non-trigger collider with the renderer shown; open means a trigger
 * collider with the renderer hidden. Auto mode or invisibility keeps the gap solid, otherwise it
 * is opened. Blinking is driven by PowerUpsManager.BlinkFillGaps, and the alpha goes back to
 * opaque once that is off. The protected virtual methods let subclasses such as AdjustableFillGap
 * extend the behaviour.
 */
using UnityEngine;

public class FillGap : MonoBehaviour
{
    #region data

    public bool doBlinking = false;
    private Color tempColor = Color.white;
    /// <summary>
    /// Alpha change per second; its sign flips at each end of the fade range.
    /// </summary>
    private float Speed = -3;

    #endregion
    
    #region Unity Functions

    virtual protected void Start () 
    {
        if (renderer != null)
        {
            // The initial visibility follows the collider: a trigger gap starts hidden.
            renderer.enabled = !collider.isTrigger;
        }

        tempColor.a = 1f;
        if (renderer != null)
        {
            renderer.material.SetColor("_Color", tempColor);
        }
    }

    virtual protected void Update ()
    {
        if (PowerUpsManager.Instance != null && PowerUpsManager.Instance.BlinkFillGaps
	                 && renderer != null)
        {
            // Example: alpha 1, Speed -3 and a 0.1 s frame give 0.7; once alpha reaches 0.1 or
            // below, Speed turns to +3 and the fade climbs back. One step can overshoot either
            // bound before the flip.
            tempColor.a += Time.deltaTime * Speed;
			
            if (tempColor.a <= 0.1f || tempColor.a >= 1)
            {
                Speed *= -1;
            }

            renderer.material.SetColor("_Color", tempColor);
        }
        else if (tempColor.a < 1 && renderer != null)
        {
            tempColor.a = 1;
            renderer.material.SetColor("_Color", tempColor);
        }

        if (GameManager.Instance != null)
        {
            // Each frame recomputes the mode; the isTrigger checks keep the collider and renderer
            // from being rewritten when they already match.
            if (GameManager.Instance.RunInAutoMode || PowerUpsManager.Instance.IsInvisibilityActivated)
            {
                if (collider.isTrigger)
                {
                    collider.isTrigger = false;

                    if (renderer != null)
                    {
                        renderer.enabled = true;
                    }
                }
            }
            else if (!GameManager.Instance.RunInAutoMode &&
                     !PowerUpsManager.Instance.IsInvisibilityActivated &&
                     !collider.isTrigger)
            {
                collider.isTrigger = true;

                if (renderer != null)
                {
                    renderer.enabled = false;
                }
            }
        }
    }
    
    #endregion

    #region custom

    virtual protected void FillTheGap()
    {
        collider.isTrigger = false;

        if (renderer != null)
        {
            renderer.enabled = true;
        }
    }

    virtual protected void OpenGap()
    {
        if (renderer != null)
        {
            renderer.enabled = false;
        }

        doBlinking = false;
        collider.isTrigger = true;
    }

    virtual protected void Blink()
    {
        doBlinking = true;
		tempColor.a = 1;
    }

    virtual protected void StopBlinking()
    {
        doBlinking = false;
        tempColor.a = 1;
        if (renderer != null)
        {
            renderer.material.SetColor("_Color", tempColor);
        }
    }

    #endregion
}
