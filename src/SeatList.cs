/*
 * Shows one game's seats in a horizontal looping scroll list and keeps them current from server
 * broadcasts. Show swaps in a SeatListData, stops the old data's listeners, starts the new ones
 * and then requests the first pages. Each later scroll end maps the scroll position to a page and
 * asks the data for that page and the next. When the list is opened from the lobby, the first page
 * reply also hides the waiting overlay, runs a mask fade through the static onMaskOpenWaitEnd, and
 * opens either the window or the kept-seat panel. SeatListData stores seats in an array laid out
 * page by page, merges updates by machine id, and has handlers that open a game's screen after a
 * seat is verified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SeatList : MonoBehaviour
{
    public LoopScrollRect loopScroll;
    public RectTransform seatInfoMsgBox;
    public Text seatInfoMsg;
    public SeatHistory seatHistory;
    /// <summary>
    /// Index into seatListData.seats of the seat whose history is shown; while that panel is
    /// active, the broadcast callback reopens it with this index.
    /// </summary>
    [HideInInspector]
    public int seatHistoryIndex = -1;
    public KeepSeat keepSeat;
    public GearsGameObject gearsKeep;
    public GearsSprite gearsHall;
    public GameObject jackpots;


    [HideInInspector]
    public SeatListData seatListData { get; private set; }

    /// <summary>
    /// Moves the message box under the given transform at its anchor and fills it by seat state.
    /// State 0 formats string 50016 with the machine id. State 1 formats 50018, and any other value
    /// formats 50017, both with the machine id and nickname.
    /// </summary>
    public void OpenSeatInfo(Transform trans, ISeatInfo seatInfo)
    {
        seatInfoMsgBox.SetParent(trans);
        seatInfoMsgBox.anchoredPosition = Vector2.zero;
        seatInfoMsgBox.gameObject.SetActive(true);
        switch (seatInfo.getStat())
        {
            case 0:
                seatInfoMsg.text = string.Format(StringTable_AMFConfig.instance.GetString(50016), seatInfo.getMachineid());
                break;
            case 1:
                seatInfoMsg.text = string.Format(StringTable_AMFConfig.instance.GetString(50018), seatInfo.getMachineid(), seatInfo.getNickname());
                break;
            default:
                seatInfoMsg.text = string.Format(StringTable_AMFConfig.instance.GetString(50017), seatInfo.getMachineid(), seatInfo.getNickname());
                break;
        }
    }

    public void CloseSeatInfo()
    {
        seatInfoMsgBox.gameObject.SetActive(false);
    }
    /// <summary>
    /// Last page index requested. ValueChange skips a request for the same page, and
    /// SetSeatListData sets this to -1 so the first request after a data swap always goes out.
    /// </summary>
    int p = -1;
    /// <summary>
    /// Seats per page. SetSeats also uses it and places page n's seats from index 30 × (n - 1), so
    /// paging and the seat array layout change together if this does.
    /// </summary>
    public static int seatCountOfPage = 30;
    private IEnumerator CloseMaskOpenWait;
    /// <summary>
    /// Static callback that Show sets for an opening from the lobby; the mask coroutine runs it
    /// once and then clears it.
    /// </summary>
    private static Action onMaskOpenWaitEnd;
    /// <summary>
    /// Sets the mask to 0 and shows the waiting overlay while the first pages load.
    /// </summary>
    private static void HideMaskShowWaiting()
    {
        AlphaMaskUI.Instance.SteMask(0f);
        UIManager.instance.SetWaitingUIshow(true, 0);
    }

    private void ResetScrollPosition()
    {
        loopScroll.horizontalNormalizedPosition = 0;
    }

    /// <summary>
    /// One-shot flags from Show: the next OnValueChangeEnd passes them on and then clears them, so
    /// only the first page request after an opening runs the opening steps. openKeepTemp is passed
    /// on only when isOpenTemp is set.
    /// </summary>
    private bool isOpenTemp, openKeepTemp;
    public void OnValueChangeEnd(Vector2 vector)
    {
        if (isOpenTemp)
        {
            ValueChange(vector, isOpenTemp, openKeepTemp);
        }
        else
        {
            ValueChange(vector);
        }
        isOpenTemp = openKeepTemp = false;
    }

    /// <summary>
    /// The page comes from the horizontal position x in 0 to 1: (totalSeat - 30) × x, cut to an
    /// int, then divided by 30. It is capped at the page count minus 2 so that pages p + 1 and p +
    /// 2 exist, and raised to at least 0. Example with 100 seats (4 pages): x = 0.5 gives 35 / 30 =
    /// 1, so pages 2 and 3 are requested; x = 1 gives 2, so pages 3 and 4. With 60 seats, x = 1
    /// gives 1, which is capped to 0, so pages 1 and 2.
    /// </summary>
    private void ValueChange(Vector2 vector, bool isOpen = false, bool openKeep = false)
    {    
        float x = vector.x;
        int p = (int)((seatListData.totalSeat - seatCountOfPage) * x) / seatCountOfPage;
        if (p >= Mathf.Ceil((float)seatListData.totalSeat / (float)seatCountOfPage) - 1)
        {
            p = (int)(Mathf.Ceil((float)seatListData.totalSeat / (float)seatCountOfPage) - 1) - 1;
        }
        if(p < 0)
        {
            p = 0;
        }
        // Scroll events that land on the same page request nothing.
        if (this.p == p)
            return;

        this.p = p;
        // The reply callback always updates the gain-rate panel for that page. For an opening, it
        // also starts the mask coroutine and hides the waiting overlay. It then opens the
        // kept-seat panel when openKeep is set, and the SeatListUI window otherwise.
        seatListData.UpdateSeat(p + 1, p + 2, (totalSeat,gainRateData,page)=> {            
            gainRate.SetData(gainRateData, page);
            if (isOpen)
            {
                CloseMaskOpenWait = _CloseMaskOpenWait(0.5f);
                StartCoroutine(CloseMaskOpenWait);
                UIManager.instance.SetWaitingUIshow(false, 0);
                if (openKeep)
                    KeepUpdate(openKeep);
                else
                    SwitchWindow.instance.OpenWindow(typeof(SeatListUI));
            }

        });

        Debuger.LogWarning(p );


        // Sets the mask to 1, waits Delay seconds, then runs and clears onMaskOpenWaitEnd, which
        // Show must have set before the reply arrives.
        IEnumerator _CloseMaskOpenWait(float Delay)
        {
            AlphaMaskUI.Instance.SteMask(1f);
            yield return new WaitForSeconds(Delay);
            onMaskOpenWaitEnd();
            onMaskOpenWaitEnd = null;
            yield break;
        }
    }

    /// <summary>
    /// A negative hall hides the hall tab; any other value selects that index and shows it.
    /// </summary>
    private void SetHall(int hall)
    {
        if (hall < 0)
        {
            gearsHall.gameObject.SetActive(false);
        }
        else
        {
            gearsHall.index = hall;
            gearsHall.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// After each seat or history broadcast, the listener callback refreshes the visible cells and,
    /// if the history panel is open, refreshes it from the updated seat.
    /// </summary>
    private void SetSeatListData(SeatListData seatListData)
    {
        this.seatListData = seatListData;
        p = -1;
        seatListData.StartListen(() =>
        {
            loopScroll.RefreshCells();
            if (seatHistory.isActiveAndEnabled)
            {
                seatHistory.Open((ISeatInfoHistory)seatListData.seats[seatHistoryIndex]);
            }
        });
    }

    /// <summary>
    /// Shows a game's seats from the first page. isOpen is the opening from the lobby: the first
    /// pages load behind the waiting overlay, the window opens under the mask and the mask fades;
    /// the kept-seat panel opens when the player keeps a seat in this hall. hall is the hall tab's
    /// index (-1: no tab).
    /// </summary>
    public void Show(SeatListData seatListData, bool isOpen, int hall)
    {
        // The old data's listeners are removed before the new ones are added. StopListen removes
        // by message id, so doing it in the other order could remove the new data's listeners when
        // both games use the same ids.
        if (this.seatListData != null)
            this.seatListData.StopListen();
        SetSeatListData(seatListData);
        SetHall(hall);
        CloseSeatInfo();
        seatHistory.gameObject.SetActive(false);
        keepSeat.gameObject.SetActive(false);

        // The scroll shows no cells until seats exist; onSeatsLoaded later sets the count to
        // totalSeat and refreshes the cells.
        loopScroll.totalCount = seatListData.seats == null ? 0 : seatListData.totalSeat;
        loopScroll.RefillCells();
        seatListData.onSeatsLoaded = () =>
        {
            loopScroll.totalCount = seatListData.totalSeat;
            loopScroll.RefreshCells();
        };

        isOpenTemp = isOpen;
        openKeepTemp = false;
        if (isOpen)
        {
            HideMaskShowWaiting();
            // Runs after the mask coroutine's delay and toggles the mask on over 0.5 seconds.
            onMaskOpenWaitEnd = () => AlphaMaskUI.Instance.Toggle(true, 0.5f, AlphaMaskUI.MaskType.Normal);
            if (User.instance.seatData.KeepSeatList != null)
            {
                // A kept seat in this game and hall makes the opening show the kept-seat panel
                // instead of opening the window.
                openKeepTemp = User.instance.seatData.KeepSeatList.Exists(k => k.game == seatListData.gameName && k.halltype == seatListData.hall);
            }
        }
        // Resetting to the left edge and calling OnValueChangeEnd with Vector2.zero gives page 0,
        // so pages 1 and 2 are requested and the opening flags are used at once.
        ResetScrollPosition();
        OnValueChangeEnd(Vector2.zero);
    }

    public void OnRenderSeatClick()
    {
        UIManager.instance.SetWaitingUIshow(true, 9000155);
        seatListData.DoSeat(null, false);
    }

    #region History

    /// <summary>
    /// Stores the index so broadcast updates keep the panel current. The seat at that index must
    /// implement ISeatInfoHistory, or the cast throws InvalidCastException.
    /// </summary>
    public void OpenSeatHistory(int index)
    {
        seatHistoryIndex = index;
        seatHistory.Open((ISeatInfoHistory)seatListData.seats[seatHistoryIndex]);
    }
    #endregion
    [SerializeField]
    private SeatListGainRate gainRate;
    private string lastGameName;
    private string lastGameType;
    private int lastGainRateID;

    #region Keep
    /// <summary>
    /// Starts from gear index 1 with the panel and all slots hidden. For each kept seat whose game
    /// and hall match the current data, it sets gear index 0, shows the panel and opens slot
    /// keeps[i]. Slots share their index with KeepSeatList, so keeps needs at least as many entries
    /// as that list. With openKeep false the panel is hidden again, but the gear index and opened
    /// slots stay as set.
    /// </summary>
    public void KeepUpdate(bool openKeep)
    {
        gearsKeep.index = 1;
        keepSeat.gameObject.SetActive(false);
        foreach (var seatKeepSet in keepSeat.keeps)
        {
            seatKeepSet.gameObject.SetActive(false);
        }
        if (User.instance.seatData.KeepSeatList != null)
        {
            for (var i = 0; i < User.instance.seatData.KeepSeatList.Count; i++)
            {
                if (User.instance.seatData.KeepSeatList[i].game == seatListData.gameName)
                {
                    if (User.instance.seatData.KeepSeatList[i].halltype == seatListData.hall)
                    {
                        gearsKeep.index = 0;
                        keepSeat.gameObject.SetActive(true);
                        keepSeat.keeps[i].Open(User.instance.seatData.KeepSeatList[i]);

                    }
                }

            }
        }
        if (!openKeep)
            keepSeat.gameObject.SetActive(false);
    }
    #endregion
}
[Serializable]
public partial class SeatListData
{

    public static List<SimpleKeepData> keepSeats;

    public Sprite seatSprite;

    // 初始的啟動常數
    public int SDM_GameName_HALL_MACHINEDATA;
    /// <summary>
    /// Per-game message ids, cast to MessageTypeID; StartListen subscribes to the seat-status and
    /// history broadcast ids set here.
    /// </summary>
    public int SDM_GameName_SEATSTATUPDATE;
    public int SDM_GameName_ASYNC_HISTORYDATA;
    public int SDM_GAMENAME_DOSEAT_BACK;
    [HideInInspector]
    public ISeatInfo[] seats;

    [HideInInspector]
    public string gameName;
    [HideInInspector]
    public string hall;
    public int stringTable_未進全盤轉數;
    public int stringTable_歷史轉數;
    public int stringTable_轉;



    public string gameNameUI;

    public bool halloweenLight;

    /// <summary>
    /// Sends the offline kept-seat request with no payload; onRecv runs only on a success code, and
    /// receives the returned list.
    /// </summary>
    public static void GetMyKeepSeats(Action<List<SimpleKeepData>> onRecv)
    {
        MessageHandler.instance.send(MessageTypeID.C_PLAYER_CHECK_OFFLINEKEEPDATA_REQUEST, MessageTypeID.S_PLAYER_CHECK_OFFLINEKEEPDATA_RESPONSE, null, obj => {
            SPlayerCheckOfflineKeepDataResponse sObj = obj as SPlayerCheckOfflineKeepDataResponse;
            if (MessageErrorCodeManager.instance.CheckReturnSucess(sObj.getErrorCode().ToString()))
            {
                onRecv.Invoke(sObj.getData());
            }
        });
    }

    /// <summary>
    /// 座台ui使用的，後台這個游戏歷史最高機台數量
    /// </summary>
    private int m_totalSeat = int.MaxValue;
    /// <summary>
    /// Stays int.MaxValue until SetSeats stores the server's count.
    /// </summary>
    public int totalSeat
    {
        get
        {
            return m_totalSeat;
        }
        set
        {
            m_totalSeat = value;
        }
    }

    /// <summary>
    /// Each broadcast is merged into seats before the optional callback runs, so the callback sees
    /// the updated data.
    /// </summary>
    public void StartListen(Action callback = null)
    {
        MessageHandler.instance.AddBoradcastListener((MessageTypeID)SDM_GameName_SEATSTATUPDATE, (o) =>
        {
            OnRecvSeatsUpdate(o);
            if (callback != null)
                callback();
        });

        MessageHandler.instance.AddBoradcastListener((MessageTypeID)SDM_GameName_ASYNC_HISTORYDATA, (o) =>
        {
            OnRecvSeatsHistoryUpdate(o);
            if (callback != null)
                callback();
        });
    }

    public void StopListen()
    {
        MessageHandler.instance.RemoveBoradcastListener((MessageTypeID)SDM_GameName_SEATSTATUPDATE);
        MessageHandler.instance.RemoveBoradcastListener((MessageTypeID)SDM_GameName_ASYNC_HISTORYDATA);
    }



    /// <summary>
    /// Does nothing for a null payload, or before the first page has created seats. Each update is
    /// matched by machine id. The scan runs to the end, so the last matching seat wins. The update
    /// is copied into that stored object rather than replacing it in the array. Unknown machine ids
    /// are logged and skipped.
    /// </summary>
    private void OnRecvSeatsUpdate(object seatUpdata)
    {
        if (seatUpdata == null) return;
        if (seats == null) return;
        var seatUpdateList = ((IGetList)seatUpdata).GetList();

        foreach (ISeatInfo tempSeatUpdateInfo in seatUpdateList)
        {
            int tempMachineID = tempSeatUpdateInfo.getMachineid();

            ISeatInfo targetSeatInfo = null;
            foreach (ISeatInfo seatInfo in seats)
            {
                if (seatInfo != null && seatInfo.getMachineid() == tempMachineID) 
                {
                    targetSeatInfo = seatInfo;
                }
            }
            if (targetSeatInfo == null)
            {
                Debuger.LogError(string.Format("No this machine for {0}", tempMachineID));
                continue;
            }
            targetSeatInfo.Copy(tempSeatUpdateInfo);
        }
    }
    /// <summary>
    /// Matches entries the same way as OnRecvSeatsUpdate, but reads them as ISeatInfoHistory and
    /// copies them through that interface.
    /// </summary>
    private void OnRecvSeatsHistoryUpdate(object seatUpdata)
    {
        if (seatUpdata == null) return;
        if (seats == null) return;
        var seatUpdateList = ((IGetList)seatUpdata).GetList();

        foreach (ISeatInfoHistory tempSeatUpdateInfo in seatUpdateList)
        {
            int tempMachineID = tempSeatUpdateInfo.getMachineid();

            ISeatInfo targetSeatInfo = null;
            foreach (ISeatInfo seatInfo in seats)
            {
                if (seatInfo != null && seatInfo.getMachineid() == tempMachineID) 
                {
                    targetSeatInfo = seatInfo;
                }
            }
            if (targetSeatInfo == null)
            {
                Debuger.LogError(string.Format("No this machine for {0}", tempMachineID));
                continue;
            }
            ((ISeatInfoHistory)targetSeatInfo).Copy(tempSeatUpdateInfo);
        }
    }

    /// <summary>
    /// 初始化座位
    /// </summary>
    /// <param name="seatListInfo">單次，對始更新的結果(SMGDHGameSeatResponse.getSeatInfos())</param>
    /// <param name="totalSeat">這個游戏總btn數(SMGDHGameSeatResponse.getCount())</param>
    /// <param name="startPage">(SMGDHGameSeatResponse.getMin())</param>
    private void SetSeats(IList seatListInfo, int totalSeat, int startPage)
    {

        // totalSeat is stored even when the list is null. The array is created once, at the first
        // call, with that call's total; later calls write into it. Example: startPage 3 puts item
        // 0 at index 30 × 2 = 60.
        this.totalSeat = totalSeat;

        if (seatListInfo == null) return;
        if (seats == null)
        {
            seats = new ISeatInfo[totalSeat];
        }

        for (int i = 0; i < seatListInfo.Count; i++)
        {
            ISeatInfo newSeat = (ISeatInfo)seatListInfo[i];
            seats[SeatList.seatCountOfPage * (startPage - 1) + i] = newSeat;
        }

    }


    #region 各個Game的排位獲得更新監聽

    #region RollBack
    /// <summary>
    /// RollBackResponse runs after the error check whatever the code, so the game screen opens
    /// either way.
    /// </summary>
    private void MGDHRollback(object obj)
    {
        SMGDHGameRollBackResponse rollBackData = obj as SMGDHGameRollBackResponse;    
        int errorCode = rollBackData.getErrorCode();
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(errorCode.ToString()))
        {
            if (errorCode == 24)
            {                
            }
        }
        RollBackResponse(rollBackData);
    }
    private void RollBackResponse(SMGDHGameRollBackResponse sRollBackData)
    {
        // The dictionary passed to MGDH_UI holds, as strings, the hall index from GetHallIndex and
        // the current seat's machine and seat ids.
        Dictionary<string, string> gameText = new Dictionary<string, string>();
        int HallType = new LobbyToGameMGDH().GetHallIndex(hall);
        gameText["HallType"] = HallType.ToString();
        gameText["RoomID"] = User.instance.seatData.CurrentSeatData.getMachineid().ToString();
        gameText["SeatID"] = User.instance.seatData.CurrentSeatData.getSeatId().ToString();



        object[] gameobj = { gameText, sRollBackData };
        // Hides the waiting overlay and the seat list before the game screen is shown
        // asynchronously; the show callback then moves MainStageUI to the first sibling position.
        UIManager.instance.SetWaitingUIshow(false, 0);
        UIManager.instance.HideUI<SeatListUI>();
        UIManager.instance.AsyShowUI<MGDH_UI>((a) =>
            {
                //Mainstage will be SiblingIndex==0
                UIManager.instance.GetUIGameObjece(typeof(MainStageUI)).GetComponent<RectTransform>().SetAsFirstSibling();
            },
            true,
            gameobj
            );
    }
    #endregion

    #region DoSeat 背景通道 進入遊戲全拆
    /// <summary>
    /// On a success code, turns on the spin-roll listener and leaves the main stage's game info,
    /// then shows newSangoUI with the response. Once that screen is shown, it hides the waiting
    /// overlay and, if MainStageUI still exists, re-enters its game info over 0.5 seconds. On
    /// failure, nothing here changes the UI.
    /// </summary>
    private static void OnSgjsSeatVerify(object o)
    {
        var res = o as SSgjsGameSeatVerifyResult;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(res.getErrorCode().ToString()))
        {
            GameManager.instance.SetSpinRollItemListener(true);
            if (MessageErrorCodeManager.instance.CheckReturnSucess(res.getErrorCode().ToString()))
            {
                GameManager.instance.SetSpinRollItemListener(true);

                var main = UIManager.instance.GetUI<MainStageUI>();
                main.GameInfoLeave(() =>
                {
                    UIManager.instance.AsyShowUI<newSangoUI>((newSangoUI) =>
                    {
                        UIManager.instance.SetWaitingUIshow(false, 0);
                        if (UIManager.instance.IsUIExist<MainStageUI>())
                            UIManager.instance.GetUI<MainStageUI>().GameInfoEnter(null, 0.5f);
                    }, false, new object[] { res });
                });
            }
        }
    }
    /// <summary>
    /// Follows the same sequence as OnSgjsSeatVerify, but opens newHalloweenUI and re-enters game
    /// info over 1 second.
    /// </summary>
    private static void OnHalloweenSeatVerify(object o)
    {
        var res = o as SSlot3X3HalloweenSeatVerifyResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(res.getErrorCode().ToString()))
        {
            GameManager.instance.SetSpinRollItemListener(true);
            var main = UIManager.instance.GetUI<MainStageUI>();
            main.GameInfoLeave(() =>
            {


                UIManager.instance.AsyShowUI<newHalloweenUI>((newHalloweenUI) =>
                {

                    UIManager.instance.SetWaitingUIshow(false, 0);
                    if (UIManager.instance.IsUIExist<MainStageUI>())
                        UIManager.instance.GetUI<MainStageUI>().GameInfoEnter(null, 1.0f);



                }, false, new object[] { res });
            });
        }


    }
    /// <summary>
    /// On success, hides the waiting overlay and opens the fruit tray for the current machine with
    /// the response's fields. The buff type is set from getUseItemId in the completion callback.
    /// </summary>
    private static void OnFruitSeatVerify(object o)
    {
        var res = o as SFruitDoSeatVerifyResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(res.getErrorCode().ToString()))
        {
            UIManager.instance.SetWaitingUIshow(false, 0);
            FruitTrayUI.ShowGame(User.instance.seatData.CurrentSeatData.getMachineid(), res.getUnfull(), res.getBellline(), res.getCherryline(), res.getMachineJp(), res.getSymbol().ToArray(),
                () =>
                {
                    ItemBoxController.Instance.SetNowBuffType(res.getUseItemId());
                });
        }



    }
    /// <summary>
    /// Follows the same pattern as OnFruitSeatVerify, using LnsnUI and the dragon value from the
    /// response.
    /// </summary>
    private static void OnLnsnSeatVerify(object o)
    {
        var res = o as SLNSNDoSeatVerifyResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(res.getErrorCode().ToString()))
        {
            UIManager.instance.SetWaitingUIshow(false, 0);
            LnsnUI.ShowGame(User.instance.seatData.CurrentSeatData.getMachineid(), res.getUnfull(), res.getSymbol().ToArray(), res.getDragon(),
                () =>
                {
                    ItemBoxController.Instance.SetNowBuffType(res.getUseItemId());
                });
        }
    }

    #endregion
    #endregion
}
