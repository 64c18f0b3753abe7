// Stand-in for NGUI 2.x UITweener: the base of the tweens. Runs its factor over real time on the frame loop and, when it
// finishes, sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	int mDirection = 1;
	float mLastRealTime = -1f;

	void OnEnable ()
	{
		mLastRealTime = -1f;
	}

	void Update ()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mLastRealTime < 0f ? 0f : now - mLastRealTime;
		mLastRealTime = now;

		mFactor += (duration > 0f) ? mDirection * delta / duration : mDirection;

		bool finished = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
		if (finished) mFactor = Mathf.Clamp(mFactor, 0f, 1f);
		OnUpdate(mFactor, finished);

		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Applies the tween at the given factor (0 = from, 1 = to).
	/// </summary>
	protected abstract void OnUpdate (float factor, bool isFinished);

	/// <summary>
	/// Plays forward (to "to") or backward (to "from") from where the tween stands.
	/// </summary>
	public void Play (bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	/// <summary>
	/// Reverses the direction and plays on.
	/// </summary>
	public void Toggle ()
	{
		mDirection = -mDirection;
		enabled = true;
	}

	/// <summary>
	/// Puts the tween back at the start of its current direction.
	/// </summary>
	public void Reset ()
	{
		mFactor = (mDirection > 0) ? 0f : 1f;
		OnUpdate(mFactor, false);
	}
}
