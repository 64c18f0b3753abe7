// Stands in for Unity's player loop: the object registry, script messages in frame order, coroutines,
// Invoke, Destroy at the end of the frame and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStub
{
	internal static class Loop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string[]> nativeMessages = new List<string[]>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
		internal static int deferring;
		internal static bool inFrame;

		internal sealed class Routine
		{
			internal string name;
			internal IEnumerator e;
			internal object wait;
			internal float resumeAt;
			internal int frame;
			internal bool done;
		}

		internal sealed class Invocation
		{
			internal string method;
			internal float time;
			internal bool cancelled;
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); nativeMessages.Clear(); toDestroy.Clear(); loads.Clear();
			deferring = 0; inFrame = false;
			Physics.Clear();
		}

		internal static List<GameObject> Live() { return objects.FindAll(go => go.InScene); }

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (!go.InScene || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.IsDead) found.Add(c);
			}
			return found;
		}

		/// <summary>Scripts of the scene in creation order.</summary>
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.InScene)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && !c.IsDead) list.Add((MonoBehaviour)c);
			return list;
		}
		/// <summary>Live scripts whose OnEnable has run, in creation order.</summary>
		static List<MonoBehaviour> Scripts() { return Behaviours().FindAll(b => b.onEnabled); }

		/// <summary>Runs Awake, OnEnable and OnDisable as the script's object and enabled flag now ask.</summary>
		internal static void Sync(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || deferring > 0 || b.IsDead) return;
			bool want = b.gameObject.activeInHierarchy;
			if (want && !b.awoken)
			{
				b.awoken = true;
				Messages.Call(b, "Awake", null, false);
				want = b.gameObject.activeInHierarchy && !b.IsDead;
			}
			if (!want) b.StopRoutines();
			if (want && b.enabled && !b.onEnabled)
			{
				b.onEnabled = true;
				Messages.Call(b, "OnEnable", null, false);
			}
			else if ((!want || !b.enabled) && b.onEnabled)
			{
				b.onEnabled = false;
				Messages.Call(b, "OnDisable", null, false);
			}
		}

		internal static void SyncTree(GameObject go)
		{
			if (deferring > 0) return;
			foreach (Transform t in new List<Transform>(go.transform.SelfAndDescendants()))
				foreach (Component c in t.gameObject.components.ToArray()) Sync(c);
		}

		/// <summary>Runs an action that builds objects: scripts wake only once it has set them all up.</summary>
		internal static void Build(Action build)
		{
			deferring++;
			try { build(); }
			finally { deferring--; }
			if (deferring == 0)
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray()) Sync(c);
		}

		internal static void Send(string method)
		{
			foreach (MonoBehaviour b in Scripts()) if (b.onEnabled && !b.IsDead) Messages.Call(b, method, null, false);
		}
		static void RunStarts()
		{
			foreach (MonoBehaviour b in Scripts())
				if (!b.started && b.onEnabled && !b.IsDead)
				{
					b.started = true;
					Messages.Call(b, "Start", null, false);
				}
		}

		internal static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			inFrame = true;
			try
			{
				string[][] messages;
				lock (nativeMessages) { messages = nativeMessages.ToArray(); nativeMessages.Clear(); }
				foreach (string[] m in messages)
				{
					GameObject target = GameObject.Find(m[0]);
					if (target != null) target.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
				}
				RunStarts();
				// FixedUpdate and the physics step run exactly once per frame whenever time is
				// running, unlike Unity, which runs them zero or more times per frame depending on
				// how much scaled time has passed. At a time scale of 0.5 Unity would step about
				// every other frame, while this step runs every frame.
				if (Time.timeScale > 0f)
				{
					Send("FixedUpdate");
					Physics.Step();
				}
				RunStarts();
				Send("Update");
				RunInvokes();
				RunRoutines();
				Animation.StepAll();
				Send("LateUpdate");
				GUI.BeginPass();
				Send("OnGUI");
				GUI.EndPass();
				EndOfFrame();
			}
			finally { inFrame = false; }
		}

		/// <summary>Invoke is kept to its time whether or not the script is enabled or its object active.</summary>
		static void RunInvokes()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.invokes.Count == 0) continue;
				foreach (Invocation i in b.invokes.ToArray())
				{
					if (i.cancelled || Time.time < i.time || b.IsDead) continue;
					i.cancelled = true;
					Messages.Call(b, i.method, null, false);
				}
				b.invokes.RemoveAll(i => i.cancelled);
			}
		}

		internal static Coroutine Start(MonoBehaviour b, IEnumerator e, string name)
		{
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because " + b.name + " is inactive");
				return null;
			}
			Routine r = new Routine { name = name, e = e };
			b.routines.Add(r);
			Advance(r);
			return new Coroutine { routine = r };
		}

		static void Advance(Routine r)
		{
			try
			{
				if (!r.e.MoveNext()) { r.done = true; return; }
			}
			catch (Exception ex) { Debug.LogException(ex); r.done = true; return; }
			r.wait = r.e.Current;
			r.frame = Time.frameCount;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) r.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Routine r)
		{
			object w = r.wait;
			if (w is WaitForSeconds) return Time.time >= r.resumeAt;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).routine.done;
			// Every other yielded value, null included, resumes in the RunRoutines of a later
			// frame. Unity resumes WaitForEndOfFrame at the end of the same frame, after
			// rendering, and WaitForFixedUpdate after the next physics step.
			return Time.frameCount > r.frame;
		}

		static void RunRoutines()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				foreach (Routine r in b.routines.ToArray())
					if (!r.done && !b.IsDead && b.gameObject.activeInHierarchy && Ready(r)) Advance(r);
				b.routines.RemoveAll(r => r.done);
			}
		}

		internal static void ScheduleDestroy(Object o) { toDestroy.Add(o); }

		static void EndOfFrame()
		{
			foreach (Object o in toDestroy.ToArray())
			{
				toDestroy.Remove(o);
				if (o) DestroyNow(o);
			}
			foreach (KeyValuePair<string, AsyncOperation> l in loads.ToArray())
			{
				loads.Remove(l);
				Load(l.Key, l.Value != null);
				// A queued load with an operation is built additively and finishes at the end of
				// the frame it was asked for, with progress going straight to 1. Unity loads
				// asynchronously in the background over later frames.
				if (l.Value != null) { l.Value.isDone = true; l.Value.progress = 1f; }
			}
		}

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Transform t in new List<Transform>(go.transform.SelfAndDescendants()))
					foreach (Component c in t.gameObject.components.ToArray()) Gone(c);
				foreach (Transform t in new List<Transform>(go.transform.SelfAndDescendants()))
				{
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				return;
			}
			Component comp = o as Component;
			// A Transform skips this branch: it is only flagged destroyed below and stays in its
			// object's component list. Unity refuses to destroy a Transform and logs an error.
			if (comp != null && !(comp is Transform))
			{
				Gone(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static void Gone(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.destroyed)
			{
				if (b.onEnabled) { b.onEnabled = false; Messages.Call(b, "OnDisable", null, false); }
				if (b.awoken) Messages.Call(b, "OnDestroy", null, false);
				b.StopRoutines();
				b.CancelInvoke();
			}
			c.destroyed = true;
		}

		/// <summary>Application.LoadLevel: now when called between frames, else at the end of the frame.</summary>
		internal static void RequestLoad(string name, AsyncOperation op)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' is not registered"); return; }
			if (inFrame || op != null) loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			else Load(name, false);
		}

		static void Load(string name, bool additive)
		{
			if (!additive)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.template) DestroyNow(go);
			Build(scenes[name]);
		}
	}
}
