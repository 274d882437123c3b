using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

/// <summary>
/// Breaks a text into lines that fit a label's width by Japanese line-breaking rules: a run of
/// Latin letters or digits stays whole, a closing mark or small kana never starts a line and an
/// opening bracket never ends one. A "\n" in the text (written out or as the escape) breaks the
/// line there.
/// </summary>
public class HyphenationJpn
{
    private const string NotAtLineStart = ",)]}、。）〕〉》」』】〙〗〟’”｠»ゝゞーァィゥェォッャュョヮヵヶぁぃぅぇぉっゃゅょゎゕゖㇰㇱㇲㇳㇴㇵㇶㇷㇸㇹㇺㇻㇼㇽㇾㇿ々〻‐゠–〜？！!?‼⁇⁈⁉・:;／。.．，：；";
    private const string NotAtLineEnd = "([{（〔〈《「『【〘〖〝‘“｟«";

    /// <summary>
    /// The text with line breaks where the label's width is full.
    /// </summary>
    public string GetText(Text label, string text)
    {
        text = (text ?? string.Empty).Replace("\\n", "\n");
        float width = label.rectTransform.rect.width;
        if (width <= 0f)
        {
            return text;
        }

        string shown = label.text;
        StringBuilder result = new StringBuilder();
        string[] paragraphs = text.Split('\n');
        for (int p = 0; p < paragraphs.Length; p++)
        {
            if (p > 0)
            {
                result.Append('\n');
            }
            string line = string.Empty;
            foreach (string unit in Units(paragraphs[p]))
            {
                label.text = line + unit;
                if (line.Length > 0 && label.preferredWidth > width)
                {
                    result.Append(line.TrimEnd(' ')).Append('\n');
                    line = unit.TrimStart(' ');
                }
                else
                {
                    line += unit;
                }
            }
            result.Append(line);
        }
        label.text = shown;
        return result.ToString();
    }

    /// <summary>
    /// The pieces that a line may break between.
    /// </summary>
    private static List<string> Units(string text)
    {
        List<string> units = new List<string>();
        StringBuilder unit = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            bool joinsPrevious = unit.Length > 0 && (NotAtLineStart.IndexOf(c) >= 0
                || NotAtLineEnd.IndexOf(unit[unit.Length - 1]) >= 0
                || (IsLatin(c) && IsLatin(unit[unit.Length - 1]))
                || char.IsLowSurrogate(c));
            if (!joinsPrevious && unit.Length > 0)
            {
                units.Add(unit.ToString());
                unit.Length = 0;
            }
            unit.Append(c);
        }
        if (unit.Length > 0)
        {
            units.Add(unit.ToString());
        }
        return units;
    }

    private static bool IsLatin(char c)
    {
        return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '\'' || c == '-';
    }
}
