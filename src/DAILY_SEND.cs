/*
 * Chat-layer popup. init finds the Button_YES ButtonEx and binds it to BtnClick, which just hides
 * the popup, while HandleEvent accepts every event and does nothing with it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class DAILY_SEND : UIBase
{
    public ButtonEx m_Btn;

    public DAILY_SEND()
        : base(Layer.Chat)
    {

    }
    #region IHandler method
    /// <summary>
    /// 處理事件的方法
    /// 背景執行緒
    /// </summary>
    /// <param name="evt">GameEventArgs</param>
    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
    #endregion
    #region init
    public override void init()
    {
        m_Btn = UIGameObject.transform.Find("Button_YES").GetComponent<ButtonEx>();
        m_Btn.onClick.AddListener(BtnClick);
    }
    #endregion
    public void BtnClick()
    {
        this.hideUI();
    }
}
