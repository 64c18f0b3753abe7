/*
 * An NGUI-style position tween with a range of start points: SetFrom picks the start (0 centre,
 * 1 left, 2 right for the flying star) and the tween runs the local position from there to "to".
 */
using UnityEngine;

public class TweenPositionWithRange : UITweener
{
	public Vector3[] fromRange;
	public Vector3 to;

	Vector3 from;

	void SetFrom(int index)
	{
		from = fromRange[index];
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
