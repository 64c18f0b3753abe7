// Stands in for Unity's legacy Animation: named clips with a length, played, queued and cross-faded
// (at once, without blending); a clip that does not loop stops when its length has run.
using System.Collections;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	/// <summary>Blank art: a clip is a name and a length, set by the host.</summary>
	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public float frameRate = 30f;
	}

	public class AnimationState
	{
		internal Animation owner;
		public AnimationClip clip;
		public string name;
		public bool enabled;
		public float time, speed = 1f, weight;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
		public void AddMixingTransform(Transform mix) { }
		internal WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip.wrapMode; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool animatePhysics;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;
		/// <summary>Clips set up as the inspector would; states are made from them when first needed.</summary>
		public AnimationClip[] clips = new AnimationClip[0];
		List<AnimationState> states;
		readonly List<AnimationState> queue = new List<AnimationState>();
		bool autoPlayed;

		List<AnimationState> States
		{
			get
			{
				if (states != null) return states;
				states = new List<AnimationState>();
				if (clip != null) AddClip(clip, clip.name);
				foreach (AnimationClip c in clips) if (c != null) AddClip(c, c.name);
				return states;
			}
		}

		internal override void AfterClone(Component source) { states = null; queue.Clear(); autoPlayed = false; }

		public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return States.GetEnumerator(); }
		public int GetClipCount() { return States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			States.Add(new AnimationState { owner = this, clip = clip, name = newName });
		}
		public void RemoveClip(string name) { States.RemoveAll(s => s.name == name); }

		public bool isPlaying { get { return States.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Halt(o);
			queue.RemoveAll(q => mode == PlayMode.StopAll || q.layer == s.layer);
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.weight = 1f;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
		public void Blend(string name) { Blend(name, 1f, 0.3f); }
		public void Blend(string name, float targetWeight) { Blend(name, targetWeight, 0.3f); }
		public void Blend(string name, float targetWeight, float fadeLength)
		{
			AnimationState s = this[name];
			if (s == null) return;
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.weight = targetWeight;
		}
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode mode) { return PlayQueued(name, mode, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string name, QueueMode mode, PlayMode playMode)
		{
			AnimationState s = this[name];
			if (s == null) return null;
			bool busy = States.Exists(o => o.enabled && o.layer == s.layer);
			if (mode == QueueMode.PlayNow || !busy) Play(name, playMode);
			else queue.Add(s);
			return s;
		}
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { return PlayQueued(name, mode); }
		public void Stop() { queue.Clear(); foreach (AnimationState s in States) Halt(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Halt(s); }
		public void Rewind() { foreach (AnimationState s in States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		public void Sample() { }
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; }

		/// <summary>Moves every playing state on by the frame's time; ends clips that do not loop and starts what is queued.</summary>
		internal static void StepAll()
		{
			foreach (Animation a in Object.FindObjectsOfType<Animation>())
			{
				if (!a.enabled) continue;
				if (!a.autoPlayed) { a.autoPlayed = true; if (a.playAutomatically && a.clip != null && !a.isPlaying) a.Play(); }
				foreach (AnimationState s in a.States.ToArray())
				{
					if (!s.enabled) continue;
					s.time += Time.deltaTime * s.speed;
					WrapMode w = s.Wrap;
					if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
					if ((s.speed >= 0f && s.time >= s.length) || (s.speed < 0f && s.time <= 0f)) Halt(s);
				}
				foreach (AnimationState q in a.queue.ToArray())
					if (!a.States.Exists(o => o.enabled && o.layer == q.layer))
					{
						a.queue.Remove(q);
						a.Play(q.name);
					}
			}
		}
	}

	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }
}
