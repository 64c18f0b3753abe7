// Stand-in for Unity's UnityEngine.Vector4: a plain 4D vector (NGUI's UIPanel.clipRange holds one).
namespace UnityEngine
{
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;
	}
}
