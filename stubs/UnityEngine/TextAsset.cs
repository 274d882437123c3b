// Stand-in for the Unity engine: TextAsset, the bytes of a text or binary file of the project
// (read from its file by Resources.Load; a blank placeholder holds no bytes).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		TextAsset() : this(new byte[0]) { }

		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

		// The bytes as UTF-8, without a byte order mark.
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
	}
}
