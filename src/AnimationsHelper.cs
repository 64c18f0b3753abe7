/*
 * Static helpers around Unity's legacy Animation component that start, queue, cross-fade or blend
 * a named clip and report how long it runs. Each short overload only fills in defaults
 * (WrapMode.Once, layer 1, target weight 1, fade 0.3 s) and forwards to the fullest overload. The
 * fullest overload sets the clip's layer and wrap mode before starting it. Most of them return 0
 * when the clip is absent, so a caller can use the result directly as a wait time. The coroutines
 * must be run with StartCoroutine, and apart from PlayAnimationWithDelegate they only wait.
 */
using System.Collections;
using UnityEngine;

public sealed class AnimationsHelper
{
    public delegate void AnimationEnded();

    /// <summary>
    /// Plays the clip, waits its length, then calls endFunction. If the clip is not found, the
    /// coroutine ends at once and endFunction is never called.
    /// </summary>
    public static IEnumerator PlayAnimationWithDelegate(Animation animationParam, string clipname, AnimationEnded endFunction)
    {
        Debug.Log("AnimationClip : "+animationParam[clipname]);
        if (animationParam[clipname] != null)
        {
            animationParam.Play(clipname);

            float secs = animationParam[clipname].length;
            Debug.Log("Animation secs : " + secs);
            yield return new WaitForSeconds(secs);

            endFunction();
        }
        
        
    }

    /// <summary>
    /// Returns false for a null Animation as well as for a missing clip, so the play methods that
    /// rely on it do nothing in either case.
    /// </summary>
    public static bool ClipExists(Animation animation, string clipname)
    {
        var exists = false;
        if (animation != null)
            exists = animation[clipname] != null;
        return exists;
    }

    public static float CrossFadeClip(Animation animation, string clipname)
    {
        return CrossFadeClip(animation, clipname, false);
    }
    public static float CrossFadeClip(Animation animation, string clipname, bool doQueue)
    {
        return CrossFadeClip(animation, clipname, doQueue, WrapMode.Once);
    }
    /// <summary>
    /// Cross-fades at once, or after the clips already playing when doQueue is true. The returned
    /// value is the clip length alone, without the speed factor the other methods multiply in.
    /// </summary>
    public static float CrossFadeClip(Animation animation, string clipname, bool doQueue, WrapMode mode)
    {
        if (ClipExists(animation, clipname))
        {
            animation[clipname].wrapMode = mode;
            if (!doQueue)
            {
                animation.CrossFade(clipname);
            }
            else
            {
                animation.CrossFadeQueued(clipname);
            }
            return animation[clipname].length;
        }
        return 0;
    }

    public static float PlayClip(Animation anim, string clipname)
    {
        return PlayClip(anim, clipname, WrapMode.Once);
    }

    public static float PlayClip(Animation anim, string clipname, WrapMode mode)
    {
        return PlayClip(anim, clipname, mode, 1);
    }

    /// <summary>
    /// Returns length times speed: a 2 s clip at speed 0.5 gives 1.
    /// </summary>
    public static float PlayClip(Animation animation, string clipname, WrapMode mode, int layer)
    {
        if (ClipExists(animation, clipname))
        {
            animation[clipname].layer = layer;
            animation[clipname].wrapMode = mode;
            animation.Play(clipname);
            return animation[clipname].length * animation[clipname].speed;
        }
        return 0;
    }

    public static float PlayQueued(Animation anim, string clipname)
    {
        return PlayQueued(anim, clipname, WrapMode.Once);
    }

    public static float PlayQueued(Animation anim, string clipname, WrapMode mode)
    {
        return PlayQueued(anim, clipname, mode, 1);
    }

    /// <summary>
    /// Queues the clip to start after the clips already playing and returns length times speed.
    /// </summary>
    public static float PlayQueued(Animation animation, string clipname, WrapMode mode, int layer)
    {
        animation[clipname].layer = layer;
        animation[clipname].wrapMode = mode;
        animation.PlayQueued(clipname);
        return (animation[clipname].length * animation[clipname].speed);
    }

    public static float BlendClip(Animation anim, string clipname)
    {
        return BlendClip(anim, clipname, WrapMode.Once, 1);
    }

    public static float BlendClip(Animation anim, string clipname, float targetWeight, float fadeLength)
    {
        return BlendClip(anim, clipname, WrapMode.Once, 1, targetWeight, fadeLength);
    }

    public static float BlendClip(Animation anim, string clipname, WrapMode mode)
    {
        return BlendClip(anim, clipname, mode, 1);
    }

    public static float BlendClip(Animation animation, string clipname, WrapMode mode, int layer)
    {
        return BlendClip(animation, clipname, mode, layer, 1f, 0.3f);
    }

    /// <summary>
    /// Blend fades the clip's weight toward targetWeight over fadeLength seconds without stopping
    /// other clips; the default chain uses weight 1 over 0.3 s.
    /// </summary>
    public static float BlendClip(Animation animation, string clipname, WrapMode mode, int layer, float targetWeight, float fadeLength)
    {
        if (ClipExists(animation, clipname))
        {
            animation[clipname].layer = layer;
            animation[clipname].wrapMode = mode;
            animation.Blend(clipname, targetWeight, fadeLength);
            return (animation[clipname].length * animation[clipname].speed);
        }
        return 0;
    }
    /// <summary>
    /// percentage is on a 0–100 scale, so a 2 s clip with percentage 50 waits 1 s; clip speed is
    /// not used.
    /// </summary>
    public static IEnumerator WaitForAnimationPercentageComplete(Animation animation ,string animString, float percentage )
    {
        float time = animation[animString].length * percentage / 100;

        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Waits the clip's full length regardless of its speed.
    /// </summary>
    public static IEnumerator WaitForAnimation(Animation animation, string animString)
    {
        float time = animation[animString].length;

        yield return new WaitForSeconds(time);
    }
}
