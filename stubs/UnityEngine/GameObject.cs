// Stands in for UnityEngine.GameObject: components, activeness, tag and layer, messages and Find.
using System;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool template;
		internal bool keepOnLoad;
		readonly Transform _transform;

		/// <summary>
		/// A plain field here, so any string is taken, unlike Unity, which throws when the tag has
		/// not been defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// No range check here; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			Loop.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return activeSelfFlag; } }
		/// <summary>Active itself and all its parents, and in the scene (not part of a prefab).</summary>
		public bool activeInHierarchy { get { return ActiveChain && !_transform.root.gameObject.template; } }
		internal bool ActiveChain { get { return activeSelfFlag && (_transform.parent == null || _transform.parent.gameObject.ActiveChain); } }
		/// <summary>Unity 4 keeps the old property: reads activeInHierarchy, sets the object alone.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal bool InScene { get { return !destroyed && !_transform.root.gameObject.template; } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Loop.SyncTree(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in _transform.SelfAndDescendants()) t.gameObject.activeSelfFlag = value;
			Loop.SyncTree(this);
		}

		/// <summary>Adds first the components the type requires ([RequireComponent]) that are missing.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Loop.Sync(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return Collect<T>(false, true); }
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = Collect<T>(true, false);
			return found.Length > 0 ? found[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return Collect<T>(true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return Collect<T>(true, includeInactive); }
		T[] Collect<T>(bool children, bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			IEnumerable<Transform> trs = children ? _transform.SelfAndDescendants() : new Transform[] { _transform };
			foreach (Transform t in trs)
			{
				if (!includeInactive && !t.gameObject.ActiveChain) continue;
				foreach (Component c in t.gameObject.components)
					if (c is T && !c.destroyed) found.Add((T)c);
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Deliver(new[] { this }, "SendMessage", methodName, value, options);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> all = new List<GameObject>();
			foreach (Transform t in _transform.SelfAndDescendants()) all.Add(t.gameObject);
			Deliver(all, "BroadcastMessage", methodName, value, options);
		}
		/// <summary>Every script of the active objects that has the method gets it; RequireReceiver logs when none did.</summary>
		static void Deliver(IEnumerable<GameObject> targets, string kind, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			GameObject first = null;
			foreach (GameObject go in targets)
			{
				if (first == null) first = go;
				if (go.activeInHierarchy) received |= Messages.Send(go, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError(kind + " " + methodName + " has no receiver on " + first.name);
		}

		/// <summary>The first active object in the scene of that name.</summary>
		public static GameObject Find(string name)
		{
			// Names are compared whole here, so a name holding '/' is matched as it stands;
			// Unity's GameObject.Find reads such a name as a hierarchy path, parent before child.
			foreach (GameObject go in Loop.Live()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
