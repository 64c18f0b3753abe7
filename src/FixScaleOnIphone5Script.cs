/*
 * Holds two scale vectors for the inspector; its Awake does nothing.
 */
using UnityEngine;

public class FixScaleOnIphone5Script : MonoBehaviour {

	public Vector3 ScaleOnNormal;
	public Vector3 ScaleOnIphone5;

	void Awake()
	{
	}
}
