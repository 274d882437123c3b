using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rank lists: tab 0 the players' ranking, tab 1 the ranking of the running activity. The
/// lobby opens it on one of the tabs; the tab buttons switch between them.
/// </summary>
public class RankListUI : UIBase
{
    private const int TAB_COUNT = 2;

    private GameObject[] m_Pages = new GameObject[TAB_COUNT];
    private GameObject[] m_TabsOn = new GameObject[TAB_COUNT];

    public RankListUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        Button button;
        for (int i = 0; i < TAB_COUNT; i++)
        {
            int tab = i;
            m_Pages[i] = GetUIComponent<GameObject>("Frame/Pages/Page" + i);
            m_TabsOn[i] = GetUIComponent<GameObject>("Frame/Tabs/Tab" + i + "/On");
            SetButton("Frame/Tabs/Tab" + i, out button, o => ChangeTab(tab), EffectSound.UI_Pick);
        }
        SetButton("Frame/CloseBtn", out button, o => hideUI(), EffectSound.UI_Close);
        AddButtonEvent(GetUIComponent<GameObject>("Mask"), o => hideUI(), EffectSound.UI_Close);
    }

    public override void showUI()
    {
        showUI(0);
    }

    /// <summary>
    /// args[0]: the tab to open on.
    /// </summary>
    public override void showUI(params object[] args)
    {
        base.showUI();
        ChangeTab((int)args[0]);
        HotKeyManager.Escmanger.Remove(hideUI);
        HotKeyManager.Escmanger.Add(hideUI);
    }

    public override void hideUI()
    {
        base.hideUI();
        HotKeyManager.Escmanger.Remove(hideUI);
    }

    private void ChangeTab(int tab)
    {
        for (int i = 0; i < TAB_COUNT; i++)
        {
            m_Pages[i].SetActive(i == tab);
            m_TabsOn[i].SetActive(i == tab);
        }
    }
}
