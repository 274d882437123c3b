// Stand-in for the Unity engine: Camera. Nothing is rendered; what the code sets is kept, and the
// view matrix follows the camera's Transform. Camera.main is the first enabled camera of the scene
// tagged "MainCamera"; Camera.current, the camera that is rendering, is null, as in the engine
// outside rendering, since nothing renders.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.AllInScene())
				{
					if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
					Camera cam = go.GetComponentNoPlaceholder(typeof(Camera)) as Camera;
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		public static Camera current { get { return null; } }

		public RenderTexture targetTexture { get; set; }

		public float orthographicSize { get; set; } = 5f;

		public float farClipPlane { get; set; } = 1000f;

		// World space to the camera's space, which looks down its negative z axis.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.InverseRigid(transform.position, transform.rotation);
				m.m20 = -m.m20;
				m.m21 = -m.m21;
				m.m22 = -m.m22;
				m.m23 = -m.m23;
				return m;
			}
		}
	}
}
