// Stand-in for the Unity engine: UIVertex, one vertex of a UI mesh (its position and colour).
namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}
