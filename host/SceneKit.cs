// The start: small helpers that build scene objects in code, as Unity's scene files and inspector do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityStub;

public static class SceneKit
{
	/// <summary>A scene object, under the parent if one is given, with those components.</summary>
	public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type type in components)
			AddFor(go, type);
		return go;
	}

	/// <summary>A prefab: a template that neither runs nor is found until instantiated.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Engine.MakePrefab(new GameObject(name));
		foreach (Type type in components)
			AddFor(go, type);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)AddFor(go, typeof(T));
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return (T)AddFor(Obj(name, parent), typeof(T));
	}

	/// <summary>Adds a component of the type, with the widgets it reads from its own object.</summary>
	public static Component AddFor(GameObject go, Type type)
	{
		if (type == typeof(Transform))
			return go.transform;
		if (type == typeof(UITweener))
			type = typeof(TweenScale);
		if (type == typeof(ValueEditScript) || type == typeof(CountDownScript) || type == typeof(BounceTweenScript))
			if (go.GetComponent<UILabel>() == null)
				go.AddComponent<UILabel>();
		if (type == typeof(LimitScrollBar))
			go.AddComponent<UIScrollBar>();
		if (type == typeof(CountDownScript) || type == typeof(BounceTweenScript))
			Tween(go, "TweenFinished");
		Component c = go.GetComponent(type);
		if (c == null || type == typeof(AudioSource))
			c = go.AddComponent(type);
		return c;
	}

	/// <summary>A tween on the object whose end calls the method on the object itself.</summary>
	public static UITweener Tween(GameObject go, string callWhenFinished)
	{
		UITweener tween = go.GetComponent<UITweener>();
		if (tween == null)
			tween = go.AddComponent<TweenScale>();
		tween.eventReceiver = go;
		tween.callWhenFinished = callWhenFinished;
		return tween;
	}

	public static ValueEditScript Value(GameObject parent, string name, ValueEditObjects kind)
	{
		GameObject go = Obj(name, parent);
		if (kind == ValueEditObjects.ScrollValue)
			go.AddComponent<UISlider>();
		else if (kind == ValueEditObjects.FilledSprite)
			go.AddComponent<UIFilledSprite>();
		ValueEditScript value = Add<ValueEditScript>(go);
		value.ObjectType = kind;
		return value;
	}

	public static T[] Many<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
			items[i] = Child<T>(parent, name + i);
		return items;
	}

	public static GameObject[] Objects(GameObject parent, string name, int count)
	{
		GameObject[] items = new GameObject[count];
		for (int i = 0; i < count; i++)
			items[i] = Obj(name + i, parent);
		return items;
	}

	/// <summary>
	/// Fills what the inspector would hold and the code only needs present: every empty public or
	/// [SerializeField] reference gets a child object of that name with that component (or a prefab,
	/// if the name says so), arrays and lists start empty, strings blank, [Serializable] values made.
	/// Values that matter are set by hand before this runs.
	/// </summary>
	public static void Fill(Component c, int depth = 0)
	{
		FillFields(c, c.gameObject, depth);
	}

	static void FillFields(object target, GameObject owner, int depth)
	{
		for (Type type = target.GetType(); type != null && type.Assembly == typeof(DataManager).Assembly; type = type.BaseType)
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
					continue;
				object value = f.GetValue(target);
				Type t = f.FieldType;
				bool serializable = !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t)
					&& t.Assembly == typeof(DataManager).Assembly;
				if (value != null && serializable && depth < 4)
					FillFields(value, owner, depth + 1);
				if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null)
					continue;
				bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
				if (t == typeof(string))
					f.SetValue(target, "");
				else if (t.IsArray)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(target, Activator.CreateInstance(t));
				else if (t == typeof(GameObject))
					f.SetValue(target, prefab ? Prefab(f.Name) : Obj(f.Name, owner));
				else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract || t == typeof(UITweener))
				{
					if (depth >= 4)
						continue;
					Component made = AddFor(prefab ? Prefab(f.Name) : Obj(f.Name, owner), t);
					f.SetValue(target, made);
					Fill(made, depth + 1);
				}
				else if (serializable && t.GetConstructor(Type.EmptyTypes) != null && depth < 4)
				{
					value = Activator.CreateInstance(t);
					f.SetValue(target, value);
					FillFields(value, owner, depth + 1);
				}
			}
		}
	}

	/// <summary>Fill for every game component on the object and below it.</summary>
	public static void FillAll(GameObject go)
	{
		foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true))
			Fill(c);
	}

	/// <summary>Blank art: a silent clip.</summary>
	public static AudioClip Sound(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = 1f;
		return clip;
	}

	/// <summary>Blank art: an animation clip of that name and length.</summary>
	public static AnimationClip Clip(string name, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	public static Animation Animations(GameObject go, float length, params string[] names)
	{
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string name in names)
		{
			AnimationClip clip = Clip(name, length);
			animation.AddClip(clip, name);
			if (animation.clip == null)
				animation.clip = clip;
		}
		return animation;
	}

	public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}
}
