// Stand-in for NGUI 2.x UIAtlas: a sprite atlas that may point at a replacement atlas (SD/HD swap).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}
