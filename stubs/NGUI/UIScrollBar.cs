// Stand-in for NGUI 2.x UIScrollBar: holds scrollValue (0..1).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp(value, 0f, 1f); }
	}
}
