// Stand-in for the Unity engine: Sprite, a rectangle of a texture. A blank placeholder sprite has
// a blank texture of its own. The pivot and scale that Create takes place the sprite when it is
// drawn, and nothing is drawn.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		readonly Texture2D m_Texture;
		readonly Rect m_Rect;

		Sprite() : this(new Texture2D(Texture.BlankSize, Texture.BlankSize, TextureFormat.RGBA32, false)) { }

		Sprite(Texture2D texture) : this(texture, new Rect(0f, 0f, texture.width, texture.height)) { }

		Sprite(Texture2D texture, Rect rect)
		{
			m_Texture = texture;
			m_Rect = rect;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null)
			{
				Debug.LogError("Sprite.Create: the texture is null.");
				return null;
			}
			return new Sprite(texture, rect);
		}

		public Texture2D texture { get { return m_Texture; } }

		public Rect rect { get { return m_Rect; } }
	}
}
