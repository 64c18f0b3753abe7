// Stands in for Unity's message dispatch: calls a script's method of a given name by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityStub
{
	internal static class Messages
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Methods of that name with 0 or 1 parameter, most derived first.</summary>
		static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		internal static bool Has(MonoBehaviour b, string name) { return Find(b.GetType(), name).Length > 0; }

		/// <summary>Calls the method on the script; a method returning IEnumerator runs as a coroutine
		/// unless asRoutine asks for the enumerator itself. Returns the method's result.</summary>
		internal static object Call(MonoBehaviour b, string name, object value, bool asRoutine)
		{
			MethodInfo[] ms = Find(b.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = Pick(ms, value);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value ?? Default(ps[0].ParameterType) };
			object r;
			try { r = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			catch (ArgumentException e) { Debug.LogException(e); return null; }
			if (!asRoutine && r is IEnumerator) Loop.Start(b, (IEnumerator)r, name);
			return r;
		}
		static MethodInfo Pick(MethodInfo[] ms, object value)
		{
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (value != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				if (value == null && ps.Length == 0) return m;
			}
			return ms[0];
		}
		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		/// <summary>SendMessage to one object: every MonoBehaviour on it that has the method.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.IsDead || !Has(b, name)) continue;
				received = true;
				Call(b, name, value, false);
			}
			return received;
		}
	}
}
