// Stand-in for the Unity engine: VertexHelper, the mesh that a UI graphic builds and that the mesh
// effects (BaseMeshEffect) change: a list of vertices and a list of triangle indices into it. The
// "vertex stream" is the triangle list written out, three vertices a triangle.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		readonly List<UIVertex> m_Vertices = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public int currentVertCount { get { return m_Vertices.Count; } }

		public void Clear()
		{
			m_Vertices.Clear();
			m_Indices.Clear();
		}

		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Vertices[i]; }

		public void SetUIVertex(UIVertex vertex, int i) { m_Vertices[i] = vertex; }

		// The triangles as a stream of vertices, three a triangle; the list is replaced.
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			if (stream == null) return;
			stream.Clear();
			foreach (int index in m_Indices) stream.Add(m_Vertices[index]);
		}

		// Adds a stream of vertices, three a triangle, each vertex its own.
		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			if (verts == null) return;
			int start = m_Vertices.Count;
			m_Vertices.AddRange(verts);
			for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
		}

		// A quad (top left, top right, bottom right, bottom left) as two triangles, as a graphic builds it.
		internal void AddQuad(UIVertex v0, UIVertex v1, UIVertex v2, UIVertex v3)
		{
			int start = m_Vertices.Count;
			m_Vertices.Add(v0);
			m_Vertices.Add(v1);
			m_Vertices.Add(v2);
			m_Vertices.Add(v3);
			m_Indices.Add(start);
			m_Indices.Add(start + 1);
			m_Indices.Add(start + 2);
			m_Indices.Add(start + 2);
			m_Indices.Add(start + 3);
			m_Indices.Add(start);
		}
	}
}
