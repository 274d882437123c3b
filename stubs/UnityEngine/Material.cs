// Stand-in for the Unity engine: Material. Nothing is drawn; the shader properties that the code
// sets are kept (a texture's scale and offset as the engine keeps them, in "<name>_ST"), as is the
// render queue, and a material made from another copies them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		const int GeometryQueue = 2000;   // the queue of the default shader

		[System.NonSerialized] readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
		int m_RenderQueue = -1;

		Material() { }

		public Material(Material source)
		{
			if (ReferenceEquals(source, null)) throw new System.ArgumentNullException(nameof(source));
			name = source.name;
			m_RenderQueue = source.m_RenderQueue;
			foreach (KeyValuePair<string, object> p in source.m_Properties) m_Properties[p.Key] = p.Value;
		}

		// -1 (the default) means the shader's own queue.
		public int renderQueue
		{
			get { return m_RenderQueue < 0 ? GeometryQueue : m_RenderQueue; }
			set { m_RenderQueue = value; }
		}

		public void SetColor(string propertyName, Color value) { m_Properties[propertyName] = value; }

		public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }

		public void SetVector(string propertyName, Vector4 value) { m_Properties[propertyName] = value; }

		public void SetTexture(string propertyName, Texture value) { m_Properties[propertyName] = value; }

		public void SetTextureScale(string propertyName, Vector2 value)
		{
			Vector4 st = TextureST(propertyName);
			m_Properties[propertyName + "_ST"] = new Vector4(value.x, value.y, st.z, st.w);
		}

		public void SetTextureOffset(string propertyName, Vector2 value)
		{
			Vector4 st = TextureST(propertyName);
			m_Properties[propertyName + "_ST"] = new Vector4(st.x, st.y, value.x, value.y);
		}

		Vector4 TextureST(string propertyName)
		{
			return m_Properties.TryGetValue(propertyName + "_ST", out object v) ? (Vector4)v : new Vector4(1f, 1f, 0f, 0f);
		}
	}
}
