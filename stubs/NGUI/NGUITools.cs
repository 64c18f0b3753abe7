// Stand-in for NGUI 2.x NGUITools: the one helper the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Activates or deactivates the object with all its children.
	/// </summary>
	public static void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActiveRecursively(state);
	}
}
