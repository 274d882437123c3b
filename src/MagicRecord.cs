using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The history panel that the slot machines share. It shows a machine's days (newest first) in
/// the table of the machine's kind and its unopened counts; the static helpers fetch that history
/// and keep it up to date with each spin's reply.
/// </summary>
public class MagicRecord : UIBase
{
    /// <summary>
    /// The rows that each table holds: one a day.
    /// </summary>
    private const int DAY_ROWS = 7;
    /// <summary>
    /// The unopened counts shown beside Today.
    /// </summary>
    private const int UNOPEN_ITEMS = 6;

    public MagicRecord() : base(Layer.Second) { }

    public override void init()
    {
        base.init();
        AddButtonEvent(UIGameObject.transform.Find("CloseBtn").gameObject, ClickCloseRecord, EffectSound.UI_Close);
        AddButtonEvent(UIGameObject.transform.Find("BackMask").gameObject, ClickCloseRecord, EffectSound.UI_Close);
    }

    /// <summary>
    /// Shows data in the table of tableKind; false, showing nothing, while the history has not
    /// come yet.
    /// </summary>
    public bool UpdateDataAndShow(IHistoryDataResponse data, int tableKind)
    {
        if (data == null)
        {
            return false;
        }
        UIManager.instance.ShowUI<MagicRecord>(data, tableKind);
        return true;
    }

    /// <summary>
    /// args: the IHistoryDataResponse and the table kind.
    /// </summary>
    public override void showUI(params object[] args)
    {
        base.showUI();
        HotKeyManager.Escmanger.Add(esc);
        HotKeyManager.NowUse = HotKeyManager.UseKey.KeyH;

        IHistoryDataResponse data = (IHistoryDataResponse)args[0];
        int tableKind = (int)args[1];

        // Only the table of this kind is shown.
        Transform table = UIGameObject.transform.Find(string.Format("BackGround/Tables/Table ({0})", tableKind));
        Transform tables = table.parent;
        for (int i = 0; i < tables.childCount; i++)
        {
            tables.GetChild(i).gameObject.SetActive(tables.GetChild(i) == table);
        }

        IList history = data.getHistory();
        for (int i = 0; i < DAY_ROWS; i++)
        {
            ISlotHistory day = (history != null && i < history.Count) ? (ISlotHistory)history[i] : null;
            Transform row = table.Find(string.Format("Item ({0})", i));
            row.Find("Date").GetComponent<Text>().text = day == null ? "-" : day.getDate();
            row.Find("Overall").GetComponent<Text>().text = day == null ? "-" : day.getBounscount().ToString();
            row.Find("TotalRotation").GetComponent<Text>().text = day == null ? "-" : day.getSpin().ToString();
            row.Find("TotalBetQuota").GetComponent<Text>().text = day == null ? "-" : day.getTotalbet().ToString("N0");
            row.Find("TotalScore").GetComponent<Text>().text = day == null ? "-" : day.getPayout().ToString("N0");
        }

        // The first unopened count is today's; the next ones fill the items beside it.
        List<int> unopen = data.getUnopen() ?? new List<int>();
        GetUIComponent<Text>("BackGround/Today").text = unopen.Count > 0 ? unopen[0].ToString() : "0";
        for (int i = 0; i < UNOPEN_ITEMS; i++)
        {
            GetUIComponent<Text>(string.Format("BackGround/BGLeft/Item ({0})", i)).text = i + 1 < unopen.Count ? unopen[i + 1].ToString() : "0";
        }
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    private void ClickCloseRecord(GameObject go)
    {
        hideUI();
        HotKeyManager.Escmanger.Remove(esc);
        HotKeyManager.NowUse = HotKeyManager.UseKey.none;
    }

    public void esc()
    {
        ClickCloseRecord(null);
    }

    /// <summary>
    /// Asks for the current seat's history with a SlotBasicGameMessageRequest; onEnd gets a
    /// successful reply.
    /// </summary>
    public static void GetAllRecordData(MessageTypeID request, MessageTypeID response, Action<IHistoryDataResponse> onEnd)
    {
        GetAllRecordData<SlotBasicGameMessageRequest>(request, response, onEnd);
    }

    /// <summary>
    /// Asks for the current seat's history with a request of type T.
    /// </summary>
    public static void GetAllRecordData<T>(MessageTypeID request, MessageTypeID response, Action<IHistoryDataResponse> onEnd)
        where T : ISlotBasicGameMessageRequest, new()
    {
        T req = new T();
        req.setHalltype(User.instance.GameType);
        req.setSeatId(User.instance.seatData.CurrentSeatData.getSeatId());
        MessageHandler.instance.send(request, response, req, o =>
        {
            IHistoryDataResponse res = o as IHistoryDataResponse;
            IErrorCode error = o as IErrorCode;
            if (res != null && (error == null || MessageErrorCodeManager.instance.CheckReturnSucess(error.getErrorCode().ToString())))
            {
                onEnd(res);
            }
        }, null, true);
    }

    /// <summary>
    /// Keeps the history that a spin's reply carries (today's day and the current unopened
    /// counts) in one, to be merged by Record_OneDataUpdate once the round is over. A reply
    /// without history leaves one as it is.
    /// </summary>
    public static void SetOneData<TSpin, THistory>(TSpin spin, ref THistory one)
        where TSpin : ISpinResponseHistory
        where THistory : IHistoryDataResponse, new()
    {
        if (spin == null || spin.getHistory() == null)
        {
            return;
        }
        THistory data = new THistory();
        data.setHistory(spin.getHistory());
        data.setUnopen(spin.getUnopen());
        one = data;
    }

    /// <summary>
    /// As SetOneData for a record kept as IHistoryDataResponse; the spin's history entries are
    /// SimpleHistoryData.
    /// </summary>
    public static void SetOneData(ISpinResponseHistory spin, ref IHistoryDataResponse one)
    {
        if (spin == null || spin.getHistory() == null)
        {
            return;
        }
        IHistoryDataResponse data = new SFruitHistoryDataResponse();
        data.setHistory(spin.getHistory());
        data.setUnopen(spin.getUnopen());
        one = data;
    }

    /// <summary>
    /// Merges the round's history into all and clears one: a day of one replaces the day of all
    /// with the same date, or comes first when all has no such day; one's unopened counts replace
    /// the first counts of all. With no history yet, one becomes all. The days are kept in a
    /// List&lt;TDay&gt;.
    /// </summary>
    public static void Record_OneDataUpdate<THistory, TDay>(ref THistory one, ref THistory all)
        where THistory : class, IHistoryDataResponse
        where TDay : ISlotHistory
    {
        Record_OneDataUpdate(ref one, ref all, new List<TDay>());
    }

    /// <summary>
    /// As Record_OneDataUpdate for the machines that keep the record as IHistoryDataResponse; the
    /// days are kept in a list of the type that the history came in.
    /// </summary>
    public static void Record_OneDataUpdate(ref IHistoryDataResponse one, ref IHistoryDataResponse all)
    {
        IList history = (all != null && all.getHistory() != null) ? all.getHistory() : one?.getHistory();
        IList days = history == null ? new List<ISlotHistory>() : (IList)Activator.CreateInstance(history.GetType());
        Record_OneDataUpdate(ref one, ref all, days);
    }

    private static void Record_OneDataUpdate<THistory>(ref THistory one, ref THistory all, IList days)
        where THistory : class, IHistoryDataResponse
    {
        if (one == null)
        {
            return;
        }
        if (all == null)
        {
            all = one;
            one = null;
            return;
        }

        if (all.getHistory() != null)
        {
            foreach (object day in all.getHistory())
            {
                days.Add(day);
            }
        }
        if (one.getHistory() != null)
        {
            foreach (object item in one.getHistory())
            {
                ISlotHistory day = (ISlotHistory)item;
                int index = -1;
                for (int i = 0; i < days.Count && index < 0; i++)
                {
                    if (((ISlotHistory)days[i]).getDate() == day.getDate())
                    {
                        index = i;
                    }
                }
                if (index >= 0)
                {
                    days[index] = day;
                }
                else
                {
                    days.Insert(0, day);
                }
            }
        }
        all.setHistory(days);

        List<int> unopen = all.getUnopen() == null ? new List<int>() : new List<int>(all.getUnopen());
        if (one.getUnopen() != null)
        {
            for (int i = 0; i < one.getUnopen().Count; i++)
            {
                if (i < unopen.Count)
                {
                    unopen[i] = one.getUnopen()[i];
                }
                else
                {
                    unopen.Add(one.getUnopen()[i]);
                }
            }
        }
        all.setUnopen(unopen);
        one = null;
    }
}
