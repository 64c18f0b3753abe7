/*
 * Keeps this object at its starting offset from a target, optionally holding chosen axes still and
 * copying the target's facing.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;
	public bool FollowX = true;
	public bool FollowY = true;
	public bool FollowZ = true;
	public bool faceForward = false;

	Vector3	InitialDisplacement;
	Transform thisTransform;
	Vector3	position;

	void Start()
	{
		thisTransform = transform;
		// targetTransform must be set before Start. E.g. this object at (0,5,-10) and the target
		// at the origin give an offset of (0,5,-10).
		InitialDisplacement = thisTransform.position - targetTransform.position;
		position = thisTransform.position;
	}

	void Update()
	{
		position = targetTransform.position + InitialDisplacement;

		// Unfollowed axes keep their current value.
		if(!FollowX)
			position.x = thisTransform.position.x;

		if(!FollowY)
			position.y = thisTransform.position.y;

		if(!FollowZ)
			position.z = thisTransform.position.z;

		thisTransform.position = position;

		if(faceForward)
			thisTransform.forward = targetTransform.forward;
	}
}
