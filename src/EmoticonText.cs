using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A chat label that shows emoticons: each "{name}" of an emoticon in EmoticonDB takes one em of
/// room in the line and is drawn as that emoticon's image there; any other text shows as it is.
/// text gives back the line as it was set.
/// </summary>
public class EmoticonText : Text
{
    /// <summary>
    /// A full-width space, one em wide, holds the emoticon's place in the line.
    /// </summary>
    private const string EmoticonGap = "\u3000";
    private static readonly Regex s_Symbol = new Regex(@"\{([^{}]+)\}");

    private string m_RawText = string.Empty;
    private readonly List<EmoticonImage> m_Images = new List<EmoticonImage>();

    public override string text
    {
        get { return m_RawText; }
        set
        {
            m_RawText = value ?? string.Empty;
            ShowEmoticons();
        }
    }

    private void ShowEmoticons()
    {
        List<Sprite> sprites = new List<Sprite>();
        List<int> places = new List<int>();
        StringBuilder shown = new StringBuilder();
        int from = 0;
        foreach (Match match in s_Symbol.Matches(m_RawText))
        {
            EmoticonImage emoticon = EmoticonDB.Instance != null ? EmoticonDB.Instance.Find(match.Groups[1].Value) : null;
            if (emoticon == null)
            {
                continue;
            }
            shown.Append(m_RawText, from, match.Index - from);
            places.Add(shown.Length);
            sprites.Add(emoticon.sprite);
            shown.Append(EmoticonGap);
            from = match.Index + match.Length;
        }
        shown.Append(m_RawText, from, m_RawText.Length - from);
        string shownText = shown.ToString();

        // Each image goes where its gap is: across by the width of the line before it, down by the
        // lines above it.
        for (int i = 0; i < places.Count; i++)
        {
            int lineStart = shownText.LastIndexOf('\n', places[i] == 0 ? 0 : places[i] - 1) + 1;
            int line = 0;
            for (int c = 0; c < lineStart; c++)
            {
                if (shownText[c] == '\n')
                {
                    line++;
                }
            }
            base.text = shownText.Substring(lineStart, places[i] - lineStart);
            float x = preferredWidth;

            EmoticonImage image = GetImage(i);
            image.sprite = sprites[i];
            image.rectTransform.sizeDelta = new Vector2(fontSize, fontSize);
            image.rectTransform.anchoredPosition = new Vector2(x, -line * fontSize);
            image.gameObject.SetActive(true);
        }
        for (int i = places.Count; i < m_Images.Count; i++)
        {
            m_Images[i].gameObject.SetActive(false);
        }

        base.text = shownText;
    }

    private EmoticonImage GetImage(int index)
    {
        if (index < m_Images.Count)
        {
            return m_Images[index];
        }
        GameObject child = new GameObject("Emoticon", typeof(RectTransform));
        child.transform.SetParent(transform, false);
        EmoticonImage image = child.AddComponent<EmoticonImage>();
        m_Images.Add(image);
        return image;
    }
}
