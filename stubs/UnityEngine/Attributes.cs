// Stands in for Unity's script attributes and TextAsset, the text data the scripts are handed.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	/// <summary>The host hands data files in with the text constructor.</summary>
	public class TextAsset : Object
	{
		public string text = "";
		public TextAsset(string text) { this.text = text; }
	}
}
