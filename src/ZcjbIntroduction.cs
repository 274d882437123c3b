/*
 * Paged introduction window. The GUIGroupControl children are the pages, with one shown at a time,
 * and PageNum shows the current page over the total counted in init. The buttons, the back mask,
 * Esc and the pageUpDown keys all call the same previous, next and close handlers. Opening and
 * closing register and remove the window with HotKeyManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine; using UnityEngine.UI;
using Debuger = UnityEngine.Debug;
using Object = UnityEngine.MonoBehaviour;

/// <summary>
/// 转转聚宝物件设置
/// </summary>
public class ZcjbIntroduction : UIBase, pageUpDown
{
    Button m_BtnIntroRight;
    Button m_BtnIntroLeft;
    Button m_BtnIntroExit;
    Text m_PageNum;
    int m_TotalPage = 0;
    GUIGroupControl m_group;
    public ZcjbIntroduction() : base(Layer.Second) { }

    public override void init()
    {
        // BtnLeft calls the previous-page handler and BtnRight the next-page handler.
        SetButton("BtnLeft", out m_BtnIntroRight, ClickLastIntroduction, EffectSound.None);
        SetButton("BtnRight", out m_BtnIntroLeft, ClickNextIntroduction, EffectSound.None);
        SetButton("BtnExit", out m_BtnIntroExit, ClickCloseIntroduction, EffectSound.None);
        m_PageNum = GetUIComponent<Text>("PageNum");

        AddButtonEvent(UIGameObject.transform.Find("BackMask").gameObject, ClickCloseIntroduction, EffectSound.None);
        m_group = this.UIGameObject.gameObject.GetComponent<GUIGroupControl>();
        // The total is taken from the group's children once, here in init.
        m_TotalPage = m_group.m_gameobjects.Count;
    }

    public override void showUI()
    {
        base.showUI();
        HotKeyManager.Escmanger.Add(esc);
        HotKeyManager.NowUse = HotKeyManager.UseKey.KeyI;
        HotKeyManager.HotkeyObjList.Add(this);
        // Every open starts again on the first page; for example, with 4 pages the label reads
        // 1/4.
        m_group.Active(0);
        m_PageNum.text = 1 + "/" + m_TotalPage;

    }

    void pageUpDown.PageUp()
    {
        ClickLastIntroduction(null);
    }

    void pageUpDown.PageDown()
    {
        ClickNextIntroduction(null);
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

    private void ClickCloseIntroduction(GameObject go)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Close);
         hideUI();
        // Clears all registered Esc handlers, not only this window's, and resets NowUse so the
        // game's KeyI handler opens the window again.
        HotKeyManager.Escmanger.Clear();
        HotKeyManager.NowUse = HotKeyManager.UseKey.none;
        HotKeyManager.HotkeyObjList.Remove(this);
    }
    public void esc()
    {
        ClickCloseIntroduction(null);
    }
    private void ClickNextIntroduction(GameObject go)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Page);
        // Stops at the last page without wrapping around; the page sound still plays.
        if (m_group.ActiveIndex >= m_group.m_gameobjects.Count - 1)
            return;
        m_group.Active(m_group.ActiveIndex + 1);

        m_PageNum.text = (m_group.ActiveIndex + 1) + "/" + m_TotalPage;
    }


    private void ClickLastIntroduction(GameObject go)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Page);
        // Stops at the first page without wrapping around.
        if (m_group.ActiveIndex <= 0)
            return;
        m_group.Active(m_group.ActiveIndex - 1);

        m_PageNum.text = (m_group.ActiveIndex + 1) + "/" + m_TotalPage;
    }

}
