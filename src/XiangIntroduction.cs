/*
 * A paged introduction panel in which a GUIGroupControl shows one page object at a time. The arrow
 * buttons, PageUp and PageDown step between pages, and a label shows the current position. Showing
 * the panel registers Escape and the KeyI hotkey. Closing it through the exit button, the
 * background mask or Escape undoes that registration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class XiangIntroduction : UIBase, pageUpDown
{
    private Button m_BtnIntroRight;
    private Button m_BtnIntroLeft;

    private Button m_BtnIntroExit;

    private Text m_PageNum;
    private int m_TotalPage;
    private GUIGroupControl m_group;

    public XiangIntroduction() : base(global::Layer.Second) { }
    #region monobehaviour
    public override void init()
    {
        // BtnLeft steps back a page and BtnRight steps forward.
        SetButton("BtnLeft", out m_BtnIntroRight,
          ClickLastIntroduction, EffectSound.None);
        SetButton("BtnRight", out m_BtnIntroLeft,
            ClickNextIntroduction, EffectSound.None);
        SetButton("BtnExit", out m_BtnIntroExit, ClickCloseIntroduction, EffectSound.None);
        AddButtonEvent(UIGameObject.transform.Find("BackMask").gameObject, ClickCloseIntroduction, EffectSound.None);
        m_PageNum = this.GetUIComponent<Text>("PageNum");
        m_group = UIGameObject.gameObject.GetComponent<GUIGroupControl>();
        // The page count is read once here, from the number of objects in the group.
        m_TotalPage = m_group.m_gameobjects.Count;
    }

    public override void showUI()
    {
        base.showUI();
        HotKeyManager.Escmanger.Add(esc);
        HotKeyManager.NowUse = HotKeyManager.UseKey.KeyI;
        HotKeyManager.HotkeyObjList.Add(this);
        m_group.Active(0);
        m_PageNum.text = "1" + "/" + m_TotalPage;
    }
    #endregion
    void pageUpDown.PageUp()
    {
        ClickLastIntroduction();
    }

    void pageUpDown.PageDown()
    {
        ClickNextIntroduction();
    }

    void pageUpDown.PageHome()
    {

    }

    void pageUpDown.PageEnd()
    {

    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    private void ClickCloseIntroduction(GameObject go = null)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Close, false, 0, 0.8f);
        hideUI();
        // Clears every Escape handler, not only this panel's, and drops the active hotkey.
        HotKeyManager.Escmanger.Clear();
        HotKeyManager.NowUse = HotKeyManager.UseKey.none;
        HotKeyManager.HotkeyObjList.Remove(this);
    }

    public void esc()
    {
        ClickCloseIntroduction();
    }
    private void ClickNextIntroduction(GameObject go = null)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Page, false, 0, 0.8f);
        // The page sound plays before the bound check, so it is heard even on the last page. When
        // the page does change, the label becomes ActiveIndex + 1 over the total, so index 2 of 5
        // shows 3/5.
        if (m_group.ActiveIndex >= m_group.m_gameobjects.Count - 1) return;
        m_group.Active(m_group.ActiveIndex + 1);
        m_PageNum.text = (m_group.ActiveIndex + 1).ToString() + "/" + m_TotalPage;
    }

    private void ClickLastIntroduction(GameObject go = null)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Page, false, 0, 0.8f);
        if (m_group.ActiveIndex <= 0) return;
        m_group.Active(m_group.ActiveIndex - 1);
        m_PageNum.text = (m_group.ActiveIndex + 1).ToString() + "/" + m_TotalPage;
    }
}
