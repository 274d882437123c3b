using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip that the lobby shows while the pointer rests on the head, the balance or the level: a
/// text at a given place on the screen.
/// </summary>
public class HoverTipUI : UIBase
{
    private RectTransform m_Tip;
    private Text m_Text;

    public HoverTipUI() : base(Layer.First)
    {
    }

    public override void init()
    {
        m_Tip = GetUIComponent<RectTransform>("Tip");
        m_Text = GetUIComponent<Text>("Tip/Text");
    }

    /// <summary>
    /// args: the text, then the x and y of the tip on the screen.
    /// </summary>
    public override void showUI(params object[] args)
    {
        m_Text.text = (string)args[0];
        m_Tip.anchoredPosition = new Vector2((int)args[1], (int)args[2]);
        base.showUI();
    }
}
