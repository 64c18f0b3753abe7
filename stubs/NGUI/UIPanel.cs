// Stand-in for NGUI 2.x UIPanel: holds the clipping rectangle (x, y = centre, z, w = size).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}
