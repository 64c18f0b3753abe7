// Stands in for Unity's rendering types as plain holders: nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		Material[] mats = new Material[] { new Material() };
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		bool instanced;
		/// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get { if (!instanced && sharedMaterial != null) { instanced = true; sharedMaterial = new Material(sharedMaterial); } return sharedMaterial; }
			set { instanced = true; sharedMaterial = value; }
		}
		public Material[] sharedMaterials { get { return mats; } set { mats = value; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		internal override void AfterClone(Component source) { instanced = false; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time; }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
	public class Mesh : Object { public Bounds bounds = new Bounds(Vector3.zero, Vector3.one); public Vector3[] vertices = new Vector3[0]; }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Color GetPixel(int x, int y) { return Color.white; }
		public void SetPixel(int x, int y, Color c) { }
		public void Apply() { }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public int renderQueue;
		public Material() { }
		public Material(Material source) { shader = source.shader; colors = new Dictionary<string, Color>(source.colors); textures = new Dictionary<string, Texture>(source.textures); }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetColor(string property, Color c) { colors[property] = c; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public bool HasProperty(string property) { return true; }
		public void SetFloat(string property, float value) { }
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public Color color = Color.white;
		public LightType type = LightType.Point;
	}
	public enum LightType { Spot, Directional, Point }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f, aspect = 1.5f;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public static Camera main
		{
			get { foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.tag == "MainCamera") return c; return null; }
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

		/// <summary>Perspective projection from the camera's transform onto a Screen-sized view.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float f = 0.5f * Screen.height / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			if (orthographic) f = 0.5f * Screen.height / orthographicSize * (v.z == 0f ? 1f : v.z);
			float z = v.z == 0f ? 1e-5f : v.z;
			return new Vector3(Screen.width * 0.5f + v.x * f / z, Screen.height * 0.5f + v.y * f / z, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float f = 0.5f * Screen.height / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			return transform.TransformPoint(new Vector3((s.x - Screen.width * 0.5f) * s.z / f, (s.y - Screen.height * 0.5f) * s.z / f, s.z));
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
	}
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static bool fog;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity, fogStartDistance, fogEndDistance = 300f;
		public static FogMode fogMode = FogMode.Linear;
		public static Material skybox;
	}
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
		public Font font;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}
	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		internal override void AfterClone(Component source) { material = new Material(((GUIText)source).material); }
	}
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 1f);
		public Rect pixelInset;
	}
	public class Font : Object { }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	/// <summary>Particles as plain holders: emitting is recorded, nothing is simulated.</summary>
	public class ParticleSystem : Component
	{
		bool playing;
		public bool playOnAwake = true, loop = true;
		public float emissionRate = 10f, startSpeed = 5f, startSize = 1f, startLifetime = 5f, duration = 5f, playbackSpeed = 1f;
		public Color startColor = Color.white;
		public bool enableEmission = true;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public int particleCount { get { return 0; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public Vector3 worldVelocity, localVelocity;
		public int particleCount { get { return 0; } }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}
	public class ParticleAnimator : Component { public bool autodestruct; }
	public class ParticleRenderer : Renderer { }
}
