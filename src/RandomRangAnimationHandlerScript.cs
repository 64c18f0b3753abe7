/*
 * Replays a sprite animation or a tween forward, then backward, then waits a random delay before
 * the next forward pass.
 */
using UnityEngine;

public class RandomRangAnimationHandlerScript : MonoBehaviour
{
	public float minTimeRang;
	public float maxTimeRang;
    public float timeAfterTween = 1;

    private bool animationIsFarward = true;
    private bool isPlaying;


	private UISpriteAnimation spriteAnimationRef;
    private UITweener tweenerRef;

    private int counter;
    public bool isTween;

    void Awake()
    {
        // Only one of the two references is cached, chosen by isTween in Awake, so changing
        // isTween later has no effect.
        if (!isTween)
        {
            spriteAnimationRef = gameObject.GetComponent<UISpriteAnimation>();
        }
        else
        {
            tweenerRef = gameObject.GetComponent<UITweener>();
        }
    }

	void AnimationCompleted()
	{
        // counter counts completions within a cycle: after the first, the reverse pass starts at
        // once; after the second, the counter resets and the next forward pass is delayed.
        counter += 1;
        if (spriteAnimationRef != null)
        {
            spriteAnimationRef.enabled = false;
        }
        if (counter <= 1)
        {
            animationIsFarward = false;
            RestartAnimation();
        }
        else
        {
             counter = 0;
            animationIsFarward = true;
            // Random.Range with floats may return either bound, so with min 2 and max 5 the pause
            // is between 2 and 5 seconds.
            Invoke("RestartAnimation", Random.Range(minTimeRang, maxTimeRang));
        }
        
    }

    void RestartAnimation()
    {
        if (tweenerRef != null)
        {
            // The tweener is toggled and reset before Play, so each pass starts from the tween's
            // start rather than from where the last one stopped.
            tweenerRef.Toggle();
            tweenerRef.Reset();
            tweenerRef.Play(animationIsFarward);
        }

        if (spriteAnimationRef != null)
        {
            spriteAnimationRef.enabled = true;
        }
    }
}
