// Stand-in for the FingerGestures input package: the static tap and swipe events the game listens to.
// The host raises them (RaiseTap, RaiseSwipe) where the package would read them from touches.
using UnityEngine;

public class FingerGestures
{
	public enum SwipeDirection
	{
		Right,
		Left,
		Up,
		Down,
	}

	public delegate void TapEventHandler (Vector2 fingerPos, int tapCount);
	public delegate void SwipeEventHandler (Vector2 startPos, SwipeDirection direction, float velocity);

	public static event TapEventHandler OnTap;
	public static event SwipeEventHandler OnSwipe;

	public static void RaiseTap (Vector2 fingerPos, int tapCount)
	{
		if (OnTap != null) OnTap(fingerPos, tapCount);
	}

	public static void RaiseSwipe (Vector2 startPos, SwipeDirection direction, float velocity)
	{
		if (OnSwipe != null) OnSwipe(startPos, direction, velocity);
	}

	/// <summary>
	/// Drops every listener, for a host that starts the game again in the same process.
	/// </summary>
	public static void Reset ()
	{
		OnTap = null;
		OnSwipe = null;
	}
}
