// Stand-in for the Unity engine: Texture, Texture2D (with a real store of its pixels) and
// RenderTexture. Nothing is drawn or decoded: a texture made from image bytes gets the image's
// size and blank pixels; a blank placeholder texture is 8 x 8, the size of the engine's own
// stand-in for a missing image.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal const int BlankSize = 8;

		internal int m_Width;
		internal int m_Height;

		// A blank texture, as a placeholder asset is made.
		protected Texture() : this(BlankSize, BlankSize) { }

		internal Texture(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		public virtual int width { get { return m_Width; } }

		public virtual int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		Color32[] m_Pixels;

		Texture2D() : this(BlankSize, BlankSize, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
		{
			if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must not be negative");
			m_Pixels = new Color32[width * height];
		}

		// A texture for encoded image bytes: the image's size if the bytes are a PNG or JPEG image,
		// else the blank size; the pixels stay blank.
		internal static Texture2D FromEncoded(byte[] data, string name)
		{
			Texture2D tex = EncodedData.ImageSize(data, out int w, out int h)
				? new Texture2D(w, h, TextureFormat.RGBA32, false)
				: new Texture2D(BlankSize, BlankSize, TextureFormat.RGBA32, false);
			tex.name = name ?? "";
			return tex;
		}

		// The new size's pixels are blank, as the engine leaves them undefined.
		public bool Resize(int width, int height)
		{
			if (width < 0 || height < 0) return false;
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color32[width * height];
			return true;
		}

		public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null) throw new ArgumentNullException(nameof(colors));
			if (colors.Length != m_Pixels.Length)
				throw new ArgumentException("Array size must be at least width*height (" + m_Pixels.Length + "), it is " + colors.Length + ".");
			Array.Copy(colors, m_Pixels, colors.Length);
		}

		// Outside the texture, the edge pixel is read; a write is ignored (clamped addressing).
		public Color GetPixel(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0) return new Color(0f, 0f, 0f, 0f);
			x = x < 0 ? 0 : x >= m_Width ? m_Width - 1 : x;
			y = y < 0 ? 0 : y >= m_Height ? m_Height - 1 : y;
			return m_Pixels[y * m_Width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}

		// Uploads to the graphics card in the engine; the pixels are already where they are read.
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		RenderTexture() { }

		public RenderTexture(int width, int height, int depth) : base(width, height)
		{
			this.depth = depth;
		}

		public int depth { get; set; }
	}

	public enum TextureFormat
	{
		RGBA32 = 4,
		ARGB32 = 5,
	}
}
