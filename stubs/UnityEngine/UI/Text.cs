// Stand-in for the Unity engine: Text, a UI label. It keeps its text and font size. There is no
// font, so its size comes from a fixed measure (see TextMetrics): the preferred width is the widest
// line, the preferred height the lines it takes when wrapped to its rect's width. Rich text tags
// (b, i, color, size, material) take no room, and size changes the size of the text inside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic, ILayoutSource
	{
		[SerializeField] string m_Text = "";
		[SerializeField] int m_FontSize = 14;

		protected Text() { }

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					if (string.IsNullOrEmpty(m_Text)) return;
					m_Text = "";
				}
				else if (m_Text != value) m_Text = value;
				else return;
				SetVerticesDirty();
			}
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set
			{
				if (m_FontSize == value) return;
				m_FontSize = value;
				SetVerticesDirty();
			}
		}

		// The width of the widest line, nothing wrapped.
		public virtual float preferredWidth { get { return TextMetrics.Layout(m_Text, m_FontSize, 0f).width; } }

		// The height of the text wrapped to the rect's width.
		public virtual float preferredHeight { get { return TextMetrics.Layout(m_Text, m_FontSize, rectTransform.rect.width).height; } }

		float ILayoutSource.minWidth { get { return 0f; } }
		float ILayoutSource.preferredWidth { get { return preferredWidth; } }
		float ILayoutSource.flexibleWidth { get { return -1f; } }
		float ILayoutSource.minHeight { get { return 0f; } }
		float ILayoutSource.preferredHeight { get { return preferredHeight; } }
		float ILayoutSource.flexibleHeight { get { return -1f; } }
		int ILayoutSource.layoutPriority { get { return 0; } }

		// A quad for each character of the text (tags and line breaks too, with no size), laid out
		// from the rect's top left, as the engine's text mesh has them.
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Rect r = rectTransform.rect;
			TextMetrics.Result layout = TextMetrics.Layout(m_Text, m_FontSize, r.width);
			float[] lineTops = new float[layout.lineHeights.Count];
			for (int i = 1; i < lineTops.Length; i++) lineTops[i] = lineTops[i - 1] + layout.lineHeights[i - 1];
			foreach (TextMetrics.Glyph g in layout.glyphs)
			{
				float left = r.x + g.x;
				float top = r.y + r.height - lineTops[g.line];
				AddQuad(vh, left, top, left + g.width, top - (g.width > 0f ? g.size : 0f), color);
			}
		}
	}

	// The measure of text without a font: a wide (CJK, full-width) character is one em wide (the
	// font size), any other half an em; a line is as high as the largest size on it. Lines break at
	// '\n', and when wrapped, before a word or a wide character that would pass the width.
	internal static class TextMetrics
	{
		static readonly Regex s_Tag = new Regex(@"\G<(/?)(b|i|color|size|material)(=[^>]*)?>", RegexOptions.CultureInvariant);

		internal struct Glyph
		{
			public float x;
			public float width;
			public float size;
			public int line;
		}

		internal class Result
		{
			public readonly List<Glyph> glyphs = new List<Glyph>();
			public readonly List<float> lineHeights = new List<float>();
			public float width;
			public float height;
		}

		static bool IsWide(char c)
		{
			return (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
				|| (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60)
				|| (c >= 0xFFE0 && c <= 0xFFE6) || char.IsHighSurrogate(c);
		}

		static float Advance(char c, float size)
		{
			if (c == '\n' || char.IsLowSurrogate(c)) return 0f;
			return IsWide(c) ? size : size / 2f;
		}

		// Lays the text out, wrapped to wrapWidth when it is above zero.
		internal static Result Layout(string text, int fontSize, float wrapWidth)
		{
			Result result = new Result();
			text = text ?? "";
			// Each character with its size; the characters of a tag take no room.
			List<Glyph> glyphs = new List<Glyph>(text.Length);
			bool[] isTag = new bool[text.Length];
			Stack<float> sizes = new Stack<float>();
			float size = fontSize;
			for (int i = 0; i < text.Length; i++)
			{
				Match m = text[i] == '<' ? s_Tag.Match(text, i) : Match.Empty;
				if (m.Success)
				{
					if (m.Groups[2].Value == "size")
					{
						if (m.Groups[1].Value == "/") size = sizes.Count > 0 ? sizes.Pop() : fontSize;
						else if (float.TryParse(m.Groups[3].Value.TrimStart('='), NumberStyles.Float, CultureInfo.InvariantCulture, out float s))
						{
							sizes.Push(size);
							size = s;
						}
					}
					for (int j = 0; j < m.Length; j++)
					{
						isTag[i + j] = true;
						glyphs.Add(new Glyph { size = size });
					}
					i += m.Length - 1;
					continue;
				}
				glyphs.Add(new Glyph { size = size, width = Advance(text[i], size) });
			}

			int line = 0;
			float x = 0f;
			float lineHeight = 0f;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				Glyph g = glyphs[i];
				if (!isTag[i] && c == '\n')
				{
					g.x = x;
					g.line = line;
					glyphs[i] = g;
					NewLine(result, ref line, ref x, ref lineHeight, g.size);
					continue;
				}
				if (!isTag[i] && wrapWidth > 0f && x > 0f && c != ' ')
				{
					// The word (or wide character) that starts here must fit on the line.
					float word = g.width;
					if (!IsWide(c))
						for (int j = i + 1; j < text.Length && (isTag[j] || (text[j] != ' ' && text[j] != '\n' && !IsWide(text[j]))); j++)
							word += glyphs[j].width;
					bool wordStart = i == 0 || text[i - 1] == ' ' || IsWide(c) || IsWide(text[i - 1]) || isTag[i - 1];
					if (x + word > wrapWidth && (wordStart || x + g.width > wrapWidth))
						NewLine(result, ref line, ref x, ref lineHeight, g.size);
				}
				g.x = x;
				g.line = line;
				glyphs[i] = g;
				if (!isTag[i])
				{
					x += g.width;
					lineHeight = Math.Max(lineHeight, g.size);
					result.width = Math.Max(result.width, x);
				}
			}
			if (text.Length > 0) result.lineHeights.Add(lineHeight > 0f ? lineHeight : size);
			foreach (float h in result.lineHeights) result.height += h;
			result.glyphs.AddRange(glyphs);
			return result;
		}

		static void NewLine(Result result, ref int line, ref float x, ref float lineHeight, float size)
		{
			result.lineHeights.Add(lineHeight > 0f ? lineHeight : size);
			line++;
			x = 0f;
			lineHeight = 0f;
		}
	}
}
