/*
 * At startup, points each reference atlas at its HD or SD version, chosen by screen width.
 */
using UnityEngine;

public class RefAtlasScript : MonoBehaviour {
    public UIAtlas[] SDAtlas, HDAtlas, RefAtlas;
    public float SDMaxWidth;

    void Awake()
    {
        for (int i = 0; i < RefAtlas.Length; i++)
        {
            // Lists are matched by index, so HDAtlas and SDAtlas must hold at least as many
            // entries as RefAtlas, in the same order; a width equal to SDMaxWidth counts as SD.
            if (Screen.width > SDMaxWidth)
            {
                RefAtlas[i].GetComponent<UIAtlas>().replacement = HDAtlas[i];
            }
            else
            {
                RefAtlas[i].GetComponent<UIAtlas>().replacement = SDAtlas[i];
            } 
        }
    }
}
