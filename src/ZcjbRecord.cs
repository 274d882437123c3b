/*
 * History window for the game. showUI takes a SZCJBHistoryDataResponse as its first argument and
 * first resets every label to a placeholder. It then fills one right-hand row for each history
 * day, plus Today and the left column from the unopen list. The close button, the back mask and
 * Esc all hide the window and clear the Esc handlers.
 */
using System;
using UnityEngine; using UnityEngine.UI;
using Debuger = UnityEngine.Debug;
using Object = UnityEngine.MonoBehaviour;
/// <summary>
/// 转转聚宝历史纪录物件设置
/// </summary>
public class ZcjbRecord : UIBase
{
    GameObject GoExit;
    Button BtnExit;
    Transform thisUI;

    public ZcjbRecord() : base(Layer.Second) { }

    public override void init()
    {
        base.init();
        GoExit = UIGameObject.transform.Find("CloseBtn").gameObject;
        thisUI = UIGameObject.transform;
        // The close button has its own inline handler, which does the same as ClickCloseRecord,
        // and plays no sound.
        SetButton(GoExit, out BtnExit, (a) =>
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
        // args[0] must be the history response; a missing argument or a different type throws
        // here.
        SZCJBHistoryDataResponse res = (SZCJBHistoryDataResponse)args[0];
        // Row i gets day i's bonus count, spin count, total bet and payout; the last two are
        // formatted with thousands separators. Rows past the history count keep the dash
        // placeholder set by Reset.
        for (int i = 0; i < res.getHistory().Count; i++)
        {
            ZCJBDayHistory data = (ZCJBDayHistory)res.getHistory()[i];
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/Overall", i)).text = data.getBounscount().ToString();
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalRotation", i)).text = data.getSpin().ToString();
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalBetQuota", i)).text = data.getTotalbet().ToString("N0");
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalScore", i)).text = data.getPayout().ToString("N0");
        }

        // The first unopen value goes to Today, and each later value i fills left item i-1. For
        // example, values [5,3,8] give Today 5, item 0 is 3 and item 1 is 8.
        if (res.getUnopen().Count > 0)
            GetUIComponent<Text>("BackGround/Today").text = res.getUnopen()[0].ToString();
        for (int i = 1; i < res.getUnopen().Count; i++)
        {
            long time = res.getUnopen()[i];
            GetUIComponent<Text>(string.Format("BackGround/BGLeft/Item ({0})", i - 1)).text = time.ToString();
        }
    }

    private void Reset()
    {
        // Sets seven right-hand rows to "-", and Today plus six left items to "0", so fields the
        // response does not cover show placeholders instead of data from the previous showing.
        for (int i = 0; i < 7; i++)
        {
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/Overall", i)).text = "-";
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalRotation", i)).text = "-";
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalBetQuota", i)).text = "-";
            GetUIComponent<Text>(string.Format("BackGround/BGRight/Item ({0})/TotalScore", i)).text = "-";
        }
        GetUIComponent<Text>("BackGround/Today").text = "0";
        for (int i = 0; i < 6; i++)
        {
            GetUIComponent<Text>(string.Format("BackGround/BGLeft/Item ({0})", i)).text = "0";
        }

    }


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
