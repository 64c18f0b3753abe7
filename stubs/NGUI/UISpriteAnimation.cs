// Stand-in for NGUI 2.x UISpriteAnimation: flips its sprite's frames while enabled. Art is blank here, so it holds
// nothing; the game switches it on and off.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}
