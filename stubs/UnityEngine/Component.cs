// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: shortcuts, coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		internal override bool IsDead { get { return destroyed || go == null || go.destroyed; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { go.BroadcastMessage(methodName, value, options); }

		/// <summary>Engine components copy their whole state on Instantiate; the cloner then calls this.</summary>
		internal virtual void AfterClone(Component source) { }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; Loop.Sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;
		internal readonly List<Loop.Routine> routines = new List<Loop.Routine>();
		internal readonly List<Loop.Invocation> invokes = new List<Loop.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Loop.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Messages.Call(this, methodName, value, true);
			return r is IEnumerator ? Loop.Start(this, (IEnumerator)r, methodName) : null;
		}
		public void StopCoroutine(string methodName) { foreach (Loop.Routine r in routines) if (r.name == methodName) r.done = true; }
		internal void StopRoutines() { foreach (Loop.Routine r in routines) r.done = true; }

		public void Invoke(string methodName, float time) { invokes.Add(new Loop.Invocation { method = methodName, time = Time.time + time }); }
		public void CancelInvoke() { foreach (Loop.Invocation i in invokes) i.cancelled = true; }
		public void CancelInvoke(string methodName) { foreach (Loop.Invocation i in invokes) if (i.method == methodName) i.cancelled = true; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal Loop.Routine routine; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
