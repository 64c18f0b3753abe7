// Stands in for Unity's Instantiate: clones a hierarchy with its components and serialized fields,
// pointing references inside the cloned hierarchy at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStub
{
	internal static class Cloner
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Loop.Build(() =>
			{
				copy = CloneTree(source.transform, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = rotation ?? source.transform.rotation;
				copy.transform.localScale = source.transform.localScale;
				foreach (KeyValuePair<Object, Object> p in map)
				{
					if (!(p.Key is Component) || p.Key is Transform) continue;
					if (p.Key is Behaviour) ((Behaviour)p.Value).enabledFlag = ((Behaviour)p.Key).enabledFlag;
					CopyFields(p.Key, p.Value, p.Key.GetType(), map);
				}
			});
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.gameObject.name);
			GameObject s = src.gameObject;
			go.tag = s.tag; go.layer = s.layer; go.activeSelfFlag = s.activeSelfFlag;
			map[s] = go;
			map[src] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.localPosition;
			go.transform.localRotation = src.localRotation;
			go.transform.localScale = src.localScale;
			foreach (Component c in s.components)
			{
				if (c is Transform || c.IsDead) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.children) CloneTree(child, go.transform, map);
			return go;
		}

		static bool Serialized(FieldInfo f, bool engineType)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		/// <summary>Copies the fields Unity serializes; engine components copy all their own state.</summary>
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(All))
				{
					if (!Serialized(f, engineType)) continue;
					object v = f.GetValue(from);
					if (engineType && !(v is Object) && v != null && !v.GetType().IsValueType && !(v is string)) { f.SetValue(to, CopyValue(v, map, true)); continue; }
					if (!engineType && !Copyable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(v, map, false));
				}
			}
			if (from is Component) ((Component)to).AfterClone((Component)from);
		}

		static bool Copyable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, bool engineType)
		{
			// A null value stays null in this stub, while Unity's serializer fills a null field of
			// a custom serializable class with a new default instance.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			Object o = v as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			if (v.GetType().IsValueType) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, engineType), i);
				return n;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) n.Add(CopyValue(e, map, engineType));
				return n;
			}
			if (engineType && !v.GetType().IsDefined(typeof(SerializableAttribute), false)) return v;
			Type type = v.GetType();
			// The copy takes the value's runtime type, while Unity's serializer, without
			// SerializeReference, stores a custom class field as its declared type and drops
			// subclass data.
			object copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(v, copy, v.GetType(), map);
			return copy;
		}
	}
}
