// Stand-in for NGUI 2.x UIWidget: the base of the drawn widgets; holds the colour (alpha included).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
