// Stands in for Unity's legacy Animation: named clips with a length, played, queued and cross-faded
// (at once, without blending); a clip that does not loop stops when its length has run.
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	/// <summary>Blank art: a clip is a name and a length, set by the host.</summary>
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		internal Animation owner;
		internal AnimationClip clip;
		internal string name;
		internal bool enabled;
		public float time, speed = 1f;
		public int layer;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		internal WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<AnimationState> queue = new List<AnimationState>();
		bool autoPlayed;

		/// <summary>The default clip gets a state of its own name when none was added for it.</summary>
		List<AnimationState> States
		{
			get
			{
				if (clip != null && !states.Exists(s => s.clip == clip)) states.Add(new AnimationState { owner = this, clip = clip, name = clip.name });
				return states;
			}
		}

		/// <summary>A clone gets the source's clips with their settings, none of them playing.</summary>
		internal override void AfterClone(Component source)
		{
			states.Clear(); queue.Clear(); autoPlayed = false;
			foreach (AnimationState s in ((Animation)source).States)
				states.Add(new AnimationState { owner = this, clip = s.clip, name = s.name, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode });
		}

		public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName)
		{
			States.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { owner = this, clip = clip, name = newName });
		}

		public bool isPlaying { get { return States.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>Stops the other clips of the same layer; a clip already playing goes on from where it is.</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in States) if (o != s && o.layer == s.layer) Halt(o);
			queue.Remove(s);
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>Adds the clip to what plays, leaving the others on.</summary>
		public void Blend(string name, float targetWeight, float fadeLength)
		{
			AnimationState s = this[name];
			if (s == null) return;
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
		}
		/// <summary>Starts the clip once no other clip plays.</summary>
		public AnimationState PlayQueued(string name)
		{
			AnimationState s = this[name];
			if (s == null) return null;
			if (States.Exists(o => o.enabled)) queue.Add(s);
			else Play(name);
			return s;
		}
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
		public void Stop() { queue.Clear(); foreach (AnimationState s in States) Halt(s); }
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0f; }

		/// <summary>Moves every playing clip on by the frame's time; ends clips that do not loop and starts what is queued.</summary>
		internal static void StepAll()
		{
			foreach (Object o in Loop.FindAll(typeof(Animation)))
			{
				Animation a = (Animation)o;
				if (!a.enabled) continue;
				if (!a.autoPlayed) { a.autoPlayed = true; if (a.playAutomatically && a.clip != null && !a.isPlaying) a.Play(); }
				foreach (AnimationState s in a.States)
				{
					if (!s.enabled) continue;
					s.time += Time.deltaTime * s.speed;
					if (s.Wrap != WrapMode.Loop && (s.time >= s.length || s.time < 0f)) Halt(s);
				}
				if (a.queue.Count > 0 && !a.isPlaying)
				{
					AnimationState next = a.queue[0];
					a.queue.RemoveAt(0);
					a.Play(next.name);
				}
			}
		}
	}
}
