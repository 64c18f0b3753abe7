// Stand-in for Unity's standard asset SmoothFollow: the camera's distance behind and height above the target, which
// the game's camera sliders read and set, and its enabled switch.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public float distance = 10f;
	public float height = 5f;
}
