// Stand-in for NGUI 2.x UISpriteAnimation: flips its sprite's frames while enabled. Art is blank here, so it only
// holds its settings; the game switches it on and off.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
}
