/*
 * A record panel that fills two tables from a history response passed to showUI. Per-day totals go
 * in the right-hand rows, and a list of values goes on the left, with the first of those shown as
 * today's value. Every open first blanks all cells through Reset, so rows without data show
 * defaults. Escape and both close controls hide the panel and clear the hotkey state.
 */
using UnityEngine;
using UnityEngine.UI;

public class XiangRecord : UIBase
{
    private GameObject GoExit;
    private Button BtnExit;

    private Transform thisUI;

    public XiangRecord() : base(global::Layer.Second)
    { }
    #region monobehaviour
    public override void init()
    {
        base.init();
        GoExit = UIGameObject.transform.Find("CloseBtn").gameObject;
        thisUI = UIGameObject.transform;
        // The close button hides the panel with no sound, while the background mask plays a click
        // sound through ClickCloseRecord. Both clear all Escape handlers.
        SetButton(GoExit, out BtnExit, delegate (GameObject go)
        {
            hideUI();
            HotKeyManager.Escmanger.Clear();
            HotKeyManager.NowUse = HotKeyManager.UseKey.none;
        }, EffectSound.None, false);
        AddButtonEvent(UIGameObject.transform.Find("BackMask").gameObject, ClickCloseRecord, EffectSound.Play_event_click);
    }

    public override void showUI(params object[] args)
    {
        base.showUI();
        HotKeyManager.Escmanger.Add(esc);
        HotKeyManager.NowUse = HotKeyManager.UseKey.KeyH;
        Reset();
        // args[0] must be an SKOWCHistoryDataResponse. History entry i fills row Item (i), and bet
        // and payout use the N0 format: whole numbers with group separators.
        var d = (SKOWCHistoryDataResponse)args[0];
        for (int i = 0; i < d.getHistory().Count; i++)
        {
            var histroy = (KOWCDayHistory)(d.getHistory())[i];
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/Overall", i)).text = histroy.getBounscount().ToString();
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalRotation", i)).text = histroy.getSpin().ToString();
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalBetQuota", i)).text = histroy.getTotalbet().ToString("N0");
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalScore", i)).text = histroy.getPayout().ToString("N0");
        }

        // With no unopened values, the left side keeps the defaults from Reset. Otherwise value 0
        // goes to Today and value i goes to Item (i - 1).
        if (d.getUnopen().Count == 0) return;
        this.GetUIComponent<Text>("BackGround/Today").text = d.getUnopen()[0].ToString();
        for (int i = 1; i < d.getUnopen().Count; i++)
        {
            var history = d.getUnopen()[i];
            this.GetUIComponent<Text>(string.Format("BackGround/BGLeft/Item ({0})", i - 1)).text = history.ToString();
        }
    }

    private void Reset()
    {
        // The seven right-hand rows get "-", while Today and the six left items get "0".
        for (int i = 0; i < 7; i++)
        {
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/Overall", i)).text = "-";
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalRotation", i)).text = "-";
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalBetQuota", i)).text = "-";
            this.GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalScore", i)).text = "-";
        }
        this.GetUIComponent<Text>("BackGround/Today").text = "0";
        for (int i = 0; i < 6; i++)
        {
            this.GetUIComponent<Text>(string.Format("BackGround/BGLeft/Item ({0})", i)).text = "0";
        }
    }
    #endregion

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    private void ClickCloseRecord(object obj)
    {
        hideUI();
        HotKeyManager.Escmanger.Clear();
        HotKeyManager.NowUse = HotKeyManager.UseKey.none;
    }

    public void esc()
    {
        ClickCloseRecord(null);
    }
}
