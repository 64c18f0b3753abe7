// Stand-in for NGUI 2.x UIImageButton, with ResetSprite() that the game's copy of NGUI held:
// a button whose target sprite shows normalSprite at rest.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;

	/// <summary>
	/// Puts the target sprite back to the normal sprite.
	/// </summary>
	public void ResetSprite ()
	{
		if (target != null) target.spriteName = normalSprite;
	}
}
