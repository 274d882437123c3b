/*
 * Drives one slot spin at a time. A start runs the start check and StartShow from the Manual or
 * Auto ShowData, then calls Send. Send's callback receives the result and runs the stop, win, end
 * and score showings in order, each passing an onEnd continuation through Series.InvokeSeries.
 * isAutoPlay chooses between the Manual and Auto callbacks at every step, so ending auto mode
 * during a spin switches the remaining steps to Manual. Send, CheckAutoPlay and the ShowData
 * delegates are called without null checks, so they need to be assigned before the first start.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 機台轉動事件(已經打包)
/// <para>Send接收支付訊息並返回結果</para>
/// <para>轉動時如果完成但autoplay沒關會再轉一次</para>
/// <para>轉動中再轉會在這次結束完接著轉</para>
/// <para>手動以外的事件完成後會產生autoplay在玩情形</para>
/// </summary>
public class SlotGameSpinFramework<T>
{
    public class ShowData
    {
        public Func<bool> StartCheck;//開始前檢查

        public Action StartShow;//顯示啟用轉輪按扭

        public Action<T, Action> StopShow;//顯示機台轉動與自動關閉

        public Action<T, Action> WinShow;//顯示中線贏得分數

        public Action<T, Action> EndShow;//結束顯示

        public Action<T, Action> ScoreShow;//顯示領分

        public Action Clear;//清空顯示
    }
    public Action<Action<T>> Send;//接收支付回傳值
    public bool isPlaying { get; private set; }//在玩?
    public bool isAutoPlay { get; private set; }//Autoplay?
    /// <summary>
    /// 手動開始
    /// </summary>
    /// <returns>開始成功?</returns>
    public bool TryManualStart()
    {
        // The start check runs before the isPlaying test, so a failed check clears the manual
        // display even while a spin is running.
        if (!Manual.StartCheck())
        {
            Manual.Clear();//開始前檢查出問題要Clear()
            return false;
        }
        if (isPlaying)
        {
            return false;
        }
        Start();
        return true;
    }
    /// <summary>
    /// 自動化開始
    /// <para>Auto.StartCheck出問題時isAutoplay == false</para>
    /// </summary>
    public void AutoStart()
    {
        // Cleared first, so a failed check leaves auto mode off. If a spin is already running,
        // auto mode is only switched on, and that spin's remaining steps use the Auto callbacks.
        isAutoPlay = false;
        if (!Auto.StartCheck())
        {
            Auto.Clear();
            return;
        }
        isAutoPlay = true;
        if (isPlaying)
        {
            return;
        }
        Start();
    }
    /// <summary>
    /// 結束自動化
    /// </summary>
    public void AutoStop()
    {
        isAutoPlay = false;
    }
    //--------------------------------------------
    public ShowData Manual = new ShowData();//手動顯示設定
    public ShowData Auto = new ShowData();//自動顯示設定
    public Func<T, bool> CheckAutoPlay;//檢查是否繼續autoplay
    //--------------------------------------------
    private void Start()
    {
        isPlaying = true;
        /*開始顯示*/
        if (!isAutoPlay)
        {
            Manual.StartShow();
        }
        else
        {
            Auto.StartShow();
        }
        /*支付*/
        Send(t =>
        {
            List<Action<Action>> series = new List<Action<Action>>();//事件系列
            // Each showing is wrapped in a step that reads isAutoPlay when it runs, not when the
            // series is built.
            Action<Action<T, Action>, Action<T, Action>> addShowing = (manualShow, autoShow) =>//處理顯示
            {
                series.Add(onEnd =>//增加動作
                {
                    if (!isAutoPlay)
                    {
                        manualShow(t, onEnd);//手動模式顯示
                    }
                    else
                    {
                        autoShow(t, onEnd);//自動模式顯示
                    }
                });
            };
            addShowing(Manual.StopShow, Auto.StopShow);//停止轉輪
            addShowing(Manual.WinShow, Auto.WinShow);//顯示贏分
            addShowing(Manual.EndShow, Auto.EndShow);//顯示結束
            addShowing(Manual.ScoreShow, Auto.ScoreShow);//顯示成績
            // This final step never calls onEnd, so the series stops here. In auto mode isPlaying
            // is released before AutoStart; otherwise AutoStart would see a running spin and not
            // start the next one.
            addShowing((_t, onEnd) =>//轉動結束
            {
                Manual.Clear();//清空
                isPlaying = false;
            }, (_t, onEnd) =>
            {
                if (CheckAutoPlay(t))
                {
                    Auto.Clear();//清空
                    isPlaying = false;
                    AutoStart();//繼續autoplay
                }
                else
                {
                    Auto.Clear();//清空
                    isPlaying = false;
                    isAutoPlay = false;//停止autoplay
                    UIManager.instance.GetUI<MessageLineUI>().AutopPlayMessage(false);//關閉下方提示
                }
            });
            Series.InvokeSeries(series.ToArray());
        });
    }
}
