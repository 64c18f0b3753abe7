// Stands in for UnityEngine.Object: names, Unity's null for destroyed objects, Destroy, Instantiate and the Find calls.
using System;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool IsDead { get { return destroyed; } }

		public override int GetHashCode() { return id; }
		public override bool Equals(object o) { Object other = o as Object; return (o == null || other != null) && this == other; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDead; }
		/// <summary>As in Unity, a destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object o) { if (!IsNull(o)) Loop.ScheduleDestroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = Loop.FindAll(type);
			return found.Count > 0 ? found[0] : null;
		}
		/// <summary>The array's element type is the type asked for, so "as T[]" works as in Unity.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Loop.FindAll(type);
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}
	}
}
