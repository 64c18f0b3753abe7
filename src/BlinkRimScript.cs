/*
 * Fades the alpha of this renderer's material "_Color" up and down between 0 and 1 every frame,
 * keeping the RGB read once in Start.
 */
using UnityEngine;

public class BlinkRimScript : MonoBehaviour
{
    public float speed;

    private Material thisObjectMaterial;

    private Color defaultColor;
    private Color tempColor;

    private float alpha;

    private bool isDefaultValue = true;
    private int timeDelay = 1;
    // Use this for initialization
    void Start()
    {
        // Reading renderer.material gives this object its own material instance, so the fade does
        // not touch other objects sharing the asset.
        thisObjectMaterial = gameObject.renderer.material;
        defaultColor = thisObjectMaterial.GetColor("_Color");
    }

    // Update is called once per frame
    void Update()
    {
        // Ping-pong step: with speed 2 and alpha 0.9, a 0.6 s frame gives 2.1, which is clamped to
        // 1 and makes speed -2, so later frames fade back down.
        alpha += speed * Time.deltaTime;

        if (alpha < 0)
        {
            alpha = 0;
            speed *= -1;
        }

        if (alpha > 1)
        {
            alpha = 1;
            speed *= -1;
        }

        defaultColor.a = alpha;
        thisObjectMaterial.SetColor("_Color", defaultColor);
    }

    void BlinkRim()
    {
        if (isDefaultValue)
        {
            defaultColor.a = 0;
        }
        else
        {
            defaultColor.a = 1;
        }

        thisObjectMaterial.SetColor("_Color", defaultColor);
        Invoke("BlinkRim", timeDelay);
    }
}
