// Stand-in for NGUI 2.x UIDraggablePanel, with SetValue(float) that the game's copy of NGUI held:
// a scrolled panel; SetValue scrolls it to the given amount, which is kept in scrollAmount.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public bool repositionClipping;
	public float scrollAmount;

	public void SetValue (float amount)
	{
		scrollAmount = amount;
	}
}
