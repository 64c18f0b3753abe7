using UnityEngine;

/// <summary>
/// Receives click events but takes no action on them.
/// </summary>
public class PlaySoundScript : MonoBehaviour {

    void OnClick()
    {
    }
}
