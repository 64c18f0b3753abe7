// Stands in for Unity's rendering types as plain holders: nothing is drawn.
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material shared = new Material();
		bool instanced;
		/// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get { if (!instanced && shared != null) { instanced = true; shared = new Material(shared); } return shared; }
			set { instanced = true; shared = value; }
		}
		internal override void AfterClone(Component source) { instanced = false; }
	}
	public class MeshRenderer : Renderer { }

	public class Texture : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { colors = new Dictionary<string, Color>(source.colors); floats = new Dictionary<string, float>(source.floats); mainTextureOffset = source.mainTextureOffset; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetColor(string property, Color c) { colors[property] = c; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		/// <summary>
		/// Unity keeps an offset for each texture property, but here only _MainTex is stored and
		/// offsets for other names are dropped.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get { foreach (Object o in Loop.FindAll(typeof(Camera))) if (((Camera)o).enabled && ((Camera)o).tag == "MainCamera") return (Camera)o; return null; }
		}
		public static Camera mainCamera { get { return main; } }

		float Focal { get { return 0.5f * Screen.height / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0); } }
		/// <summary>Perspective projection from the camera's transform onto a Screen-sized view.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float z = v.z == 0f ? 1e-5f : v.z;
			return new Vector3(Screen.width * 0.5f + v.x * Focal / z, Screen.height * 0.5f + v.y * Focal / z, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return transform.TransformPoint(new Vector3((s.x - Screen.width * 0.5f) * s.z / Focal, (s.y - Screen.height * 0.5f) * s.z / Focal, s.z));
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
		internal override void AfterClone(Component source) { material = new Material(((GUIText)source).material); }
	}
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	/// <summary>A particle system as a plain holder: nothing is simulated.</summary>
	public class ParticleSystem : Component { }
}
