// Stand-in for Unity's UnityEngine.RaycastHit: what a physics cast reports about its hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		// Distance from the cast's start to the hit point; the physics stand-in fills it.
		public float distance { get; internal set; }
	}
}
