// Stand-in for the Unity engine: Matrix4x4, as far as a camera's view matrix needs it.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		// The point transformed by the matrix, with the perspective divide.
		public Vector3 MultiplyPoint(Vector3 p)
		{
			float x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
			float y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
			float z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
			float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			w = w == 0f ? 1f : 1f / w;
			return new Vector3(x * w, y * w, z * w);
		}

		// The inverse of a rotation then a translation: world to the local space of a transform
		// at position with rotation (scale left out, as for a camera's view).
		internal static Matrix4x4 InverseRigid(Vector3 position, Quaternion rotation)
		{
			Quaternion inv = Quaternion.Inverse(rotation);
			Vector3 c0 = inv * new Vector3(1f, 0f, 0f);
			Vector3 c1 = inv * new Vector3(0f, 1f, 0f);
			Vector3 c2 = inv * new Vector3(0f, 0f, 1f);
			Vector3 t = -(inv * position);
			return new Matrix4x4
			{
				m00 = c0.x, m01 = c1.x, m02 = c2.x, m03 = t.x,
				m10 = c0.y, m11 = c1.y, m12 = c2.y, m13 = t.y,
				m20 = c0.z, m21 = c1.z, m22 = c2.z, m23 = t.z,
				m33 = 1f,
			};
		}
	}
}
