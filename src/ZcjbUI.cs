/*
 * Main screen of the ZCJB slot game. showUI unpacks the seat-verify response into the machine ID,
 * the unfull value and a five-by-four reel symbol grid. It binds the ZcjbScene on the UI object,
 * registers this UI as MainStageUI.GameInterface, installs the game hotkeys and requests the full
 * history. Hotkeys press a scene button only when it is interactable, and the gear index of the
 * start and auto-play groups picks the button. hideUI removes the game interface and the hotkeys.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine; using UnityEngine.UI;
using Newtonsoft.Json;
/// <summary>
/// 旋转聚宝主UI
/// </summary>
public class ZcjbUI : GameUI, MainStageUI.MainStageInterface, ItemCardInterface
{
    #region 变数
    #region public
    /// <summary>
    /// 场景物件脚本
    /// </summary>
    public ZcjbScene zcjbScene;
    /// <summary>
    /// 全部历史数据
    /// </summary>
    public SZCJBHistoryDataResponse mRecordAllData;
    /// <summary>
    /// 一局的资讯
    /// </summary>
    public SZCJBHistoryDataResponse mOneRecordData;
    /// <summary>
    /// 执行卡片下注轴
    /// </summary>
    private ItemCardInterface m_ItemCardInterface;
    /// <summary>
    /// 要购买的卡片的下注轴数量
    /// </summary>
    public int bet { get { return zcjbScene.betController.Bet; } }
    #endregion
    #endregion

    public ZcjbUI() : base(global::Layer.Last)
    {
    }


    public void AutoPlayStart(AutoPlayData autoplaydata)
    {
        zcjbScene.m_ButtonSControl.OnAutoPlayMode();
        zcjbScene.GearsGameObjectAutoPlay.index = 1;

        // The JSON round trip builds a separate AutoPlayData object, so later changes to the
        // caller's object do not reach the scene.
        zcjbScene.autoPlayData = JsonConvert.DeserializeObject<AutoPlayData>(JsonConvert.SerializeObject(autoplaydata));

        // A play count of Int32.MaxValue is shown as ∞.
        if (autoplaydata.playcount == Int32.MaxValue)
        {
            zcjbScene.TextAutoPlayCount.text = "∞";
        }
        else
        {
            zcjbScene.TextAutoPlayCount.text = autoplaydata.playcount.ToString();
        }

        // When the start gear is on the score button (index 2) and the button can be pressed, the
        // score is taken by invoking it. The button is then locked and auto play starts.
        if (zcjbScene.GearsGameObjectStart.index == 2 && zcjbScene.ButtonScore.interactable)
        {
            zcjbScene.ButtonScore.onClick.Invoke();
            zcjbScene.ButtonScore.interactable = false;
            zcjbScene.spinFramework.AutoStart();
        }

        // Otherwise auto play is started only when the start gear is at index 0, the spin button.
        if (zcjbScene.GearsGameObjectStart.index != 0)
            return;

        zcjbScene.spinFramework.AutoStart();
    }
    public override void showUI(params object[] args)
    {
        SlotGameDoSeatVerifyResponse res = args[0] as SlotGameDoSeatVerifyResponse;
        // The incoming response is replaced by three values: the seat's machine ID, the unfull
        // value and the symbol array.
        args = new object[]
        {
           User.instance.seatData.CurrentSeatData.getMachineid(),
            res.getUnfull(),
            res.getSymbol().ToArray()
        };
        m_ItemCardInterface = this;

        base.showUI();
        zcjbScene = UIGameObject.GetComponent<ZcjbScene>();
        zcjbScene.TextMachineID.text = ((int)args[0]).ToString();
        zcjbScene.TextSlotMachineTitle.text = ((int)args[1]).ToString();

        // Fills five reels of four symbols in reel order from the flat list, each value reduced by
        // one. For example, values 1,2,3,4 become reel 0 = [0,1,2,3]. Fewer than 20 values make
        // Dequeue throw.
        int[][] symblos = new int[5][] { new int[4], new int[4], new int[4], new int[4], new int[4] };

        Queue<int> queue = new Queue<int>((int[])args[2]);

        foreach (int[] roll in symblos)
        {
            for (int i = 0; i < roll.Length; i++)
            {
                roll[i] = queue.Dequeue() - 1;
            }
        }

        zcjbScene.SlotMachine.SetSymbol(symblos);

        AudioManager.instance.BGM_Change(BGM.BGM_Rich_Main);


        MainStageUI.GameInterface = this;
        HotKeyManager.MsgEsc = false;
        // checkButton guards every hotkey below, so a key never presses a button that is not
        // interactable.
        System.Func<Button, bool> checkButton = (btn) =>
        {
            return btn.interactable;
        };
        System.Func<GearsGameObject, Button, bool> number = (gear, btn) =>
        {
            return gear.index == new List<GameObject>(gear.array).IndexOf(btn.gameObject);
        };
        // Space presses the button that matches the start gear: spin at 0, stop all at 1, score at
        // 2.
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Space] = () =>
        {
            switch (zcjbScene.GearsGameObjectStart.index)
            {
                case 0:
                    if (checkButton(zcjbScene.ButtonSpin))
                    {
                        zcjbScene.ButtonSpin.onClick.Invoke();
                    }
                    break;
                case 1:
                    if (checkButton(zcjbScene.ButtonAllStop))
                    {
                        zcjbScene.ButtonAllStop.onClick.Invoke();
                    }
                    break;
                case 2:
                    if (checkButton(zcjbScene.ButtonScore))
                    {
                        zcjbScene.ButtonScore.onClick.Invoke();
                    }
                    break;
            }
        };
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.KeyH] = () =>
        {
            // While the history window holds the keys, H does nothing; Esc closes that window.
            if (HotKeyManager.NowUse == HotKeyManager.UseKey.KeyH)
            {
                return;
            }
            if (checkButton(zcjbScene.ButtonHistory))
            {
                zcjbScene.ButtonHistory.onClick.Invoke();
            }
        };
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.KeyI] = () =>
        {
            if (HotKeyManager.NowUse == HotKeyManager.UseKey.KeyI)
            {
                UIManager.instance.GetUI<ZcjbIntroduction>().esc();
            }
            else if (checkButton(zcjbScene.ButtonInstruction))
            {
                zcjbScene.ButtonInstruction.onClick.Invoke();
            }
        };
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.KeyB] = () =>
        {
            if (checkButton(zcjbScene.ButtonBet))
            {
                zcjbScene.ButtonBet.onClick.Invoke();
            }
        };
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.KeyM] = () =>
        {
            if (checkButton(zcjbScene.ButtonBetMax))
            {
                zcjbScene.ButtonBetMax.onClick.Invoke();
            }
        };
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.KeyA] = () =>
        {
            // At auto-play gear 0, A closes an open AutoPlayUI or presses the auto-play button. At
            // gear 1 it presses the stop button.
            switch (zcjbScene.GearsGameObjectAutoPlay.index)
            {
                case 0:
                    if (HotKeyManager.NowUse == HotKeyManager.UseKey.KeyA)
                    {
                        UIManager.instance.GetUI<AutoPlayUI>().esc();
                        break;
                    }
                    else
                    {
                        if (checkButton(zcjbScene.ButtonAutoPlay))
                        {
                            zcjbScene.ButtonAutoPlay.onClick.Invoke();
                        }
                    }
                    break;
                case 1:
                    if (checkButton(zcjbScene.ButtonAutoPlayStop))
                    {
                        zcjbScene.ButtonAutoPlayStop.onClick.Invoke();
                    }
                    break;
            }

        };

        GetAllRecordData();
    }
    public override void hideUI()
    {
        // Once this is cleared, GameManager.IsPlayingInBetState no longer consults this game.
        MainStageUI.GameInterface = null;
        HotKeyManager.ClearGameHotKey();
        base.hideUI();
    }
    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
    /// <summary>
    /// 查看全部历史数据
    /// </summary>
    public void GetAllRecordData()
    {

        // Two-step series. The first step sends the history request for the user's game type and
        // current seat and passes the reply on. The second step stores the reply in mRecordAllData
        // only when its error code is a success; otherwise the earlier data stays.
        Series.InvokeSeries((obj, onEnd) =>
        {
            SlotBasicGameMessageRequest req = new SlotBasicGameMessageRequest();
            req.setHalltype(User.instance.GameType);
            req.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
            MessageHandler.instance.send(MessageTypeID.C_ZCJB_HISTORY_DATA, MessageTypeID.S_ZCJB_HISTORY_DATA, req, o =>
            {
                onEnd(o);
            }, null, true);
        }, (obj, onEnd) =>
        {
            SZCJBHistoryDataResponse res = obj as SZCJBHistoryDataResponse;
            if (MessageErrorCodeManager.instance.CheckReturnSucess(res.getErrorCode().ToString()))
            {
                mRecordAllData = res;
            }
        });
    }

    #region MainStageInterface overrides functions

    void MainStageUI.MainStageInterface.LastPage()
    {
    }
    void MainStageUI.MainStageInterface.BackMainStage()
    {
        hideUI();
    }

    bool MainStageUI.MainStageInterface.isPlaying()
    {
        // Returns the spin framework's flag, which GameManager reads through
        // MainStageUI.GameInterface.
        return zcjbScene.spinFramework.isPlaying;
    }
    #endregion

    int ItemCardInterface.m_betCount
    {
        get
        {
            return 100; //高级旋转的条数定死100条
        }
    }

    GameObject ItemCardInterface.BetText
    {
        get
        {
            return zcjbScene.TextBet.gameObject;
        }
    }

    void ItemCardInterface.resetTempBetCount()
    {
        // Also turns both bet buttons back on after Item_BetMaxClick turned them off.
        zcjbScene.resetTempBetCount();
        zcjbScene.ButtonBet.interactable = true;
        zcjbScene.ButtonBetMax.interactable = true;
    }


    void ItemCardInterface.Item_BetMaxClick(int CardBetMax)
    {
        // Applies the card's max bet and keeps both bet buttons off until resetTempBetCount turns
        // them back on.
        zcjbScene.Card_MaxBet(CardBetMax);
        zcjbScene.ButtonBet.interactable = false;
        zcjbScene.ButtonBetMax.interactable = false;
    }
}
