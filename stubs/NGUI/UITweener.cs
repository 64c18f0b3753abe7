// Stand-in for NGUI 2.x UITweener: the base of the tweens. Runs its factor over time on the frame loop and, when it
// finishes, sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	int mDirection = 1;
	float mLastRealTime = -1f;

	public float tweenFactor { get { return mFactor; } }

	void OnEnable ()
	{
		mLastRealTime = -1f;
	}

	void Update ()
	{
		float now = Time.realtimeSinceStartup;
		float delta = ignoreTimeScale ? (mLastRealTime < 0f ? 0f : now - mLastRealTime) : Time.deltaTime;
		mLastRealTime = now;

		mFactor += (duration > 0f) ? mDirection * delta / duration : mDirection;

		if (style == Style.Loop)
		{
			mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1; }
		}

		bool finished = style == Style.Once && (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f);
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
