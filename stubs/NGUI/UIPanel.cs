// Stand-in for NGUI 2.x UIPanel: a panel of widgets; clipRange is its clip area (centre x, y, size z, w).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}
