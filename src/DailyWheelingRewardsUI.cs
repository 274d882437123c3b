/*
 * Runs the daily roulette window: it shows the wheel from a server response, lets the player spin
 * it, plays a reward animation and then closes. Request type 0 checks eligibility, type 1 confirms
 * the spin and type 2 claims the reward, all with the same order id. Moving on to each stage needs
 * two signals. The reward stage starts only when both the server spin reply and the player's
 * finished drag are in. The window closes only when both the server reward reply and the
 * animation's end are in. Four flags, reset on every new response, record these signals, so
 * callbacks may arrive in any order.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//每日輪盤UI 單例視窗
public partial class DailyWheelingRewardsUI : UIBase
{
    /// <summary>
    /// The wheel control: it receives the callbacks, the slice texts and the target index.
    /// </summary>
    TurnController              mTurnC;                   //轉盤控制項, 輪盤範圍的控制(接收外部參數初始化輪盤)
    CanvasGroup                 mCanvasGroup;                   //整體UI的透明度UI
    GameObject                  mWheelingObj;                   //輪盤本體(圖片 藏在轉盤控制項裡 因為怕高速移動範圍遮不到 讓他等速同步移動)

    GameObject                  mSpinButton;                    //用來轉的按鈕(避免輪盤上面文字誤按
    GameObject                  mGetRewardBakLight;             //轉出結果時候彈出的中央背後發光(轉出結果並讓玩家等幾秒)
    GameObject                  mGetRewardMoneyEf;              //轉出結果時候彈出的中央獎勵展示(漂亮)
    GameObject                  mGetRewardMoneyEf2;             //轉出結果時候彈出的中央獎勵展示(漂亮)
    GameObject                  mGetRewardTextLineObj;          //轉出結果時候彈出的 獲得文字
    Text                        mGetRewardLineText;             //轉出結果時候彈出的 獲得文字物件

    //資料總表格
    DailyWheelinRewardData      mNowPlayerData;                 //渲染遊戲讀到的資料(方便將伺服器接來的資料轉結構)

    #region 檢查值 (等到Drag & 獲得獎勵動畫 均等待回應再進行下階段 必須Server Player 均&& 勾選)
    /// <summary>
    /// This pair gates `FinishGetProcess`; the reward pair below gates `FinishToClose`. All four
    /// are cleared in `SetRouletteData`.
    /// </summary>
    bool                        IsServerSuccess_Drag;           //確認伺服器狀態有接收到 輪盤Drag結果
    bool                        IsPlayerSuccess_Drag;           //確認玩家有呼叫輪盤Move 結果 (是因為開啟跳略模式直接帶Server結果 又或是一般情況有拖完)

    bool                        IsPlayerGetReward;              //確認玩家有呼叫領獎動畫 結果
    bool                        IsServerGetReward;              //確認伺服器狀態有接收到 領獎動畫 結果
    #endregion

    public DailyWheelingRewardsUI() : base(Layer.Chat) { }
    public override void init()
    {
        mCanvasGroup                         = UIGameObject.transform.                      GetComponent<CanvasGroup>       ();             //整體透明度
        mTurnC                               = UIGameObject.transform.       Find("TurnController").GetComponent<TurnController>    ();             //轉盤控制項 (滑動上下限制)
        //------(高速轉盤區)-------
        mSpinButton                          = mTurnC                .transform.Find("Btn"      ).gameObject                           ;             //觸發轉輪盤按鈕
        mGetRewardBakLight                   = mTurnC                .transform.Find("Light_PRE").gameObject                           ;             //輪盤後面發光
        mGetRewardMoneyEf                    = UIGameObject.transform.       Find("Money_PRE" ).gameObject                           ;             //輪盤轉出結果後彈出的幣
        mGetRewardMoneyEf2                   = UIGameObject.transform.       Find("Money_PRE2").gameObject                           ;             //輪盤轉出結果後彈出的幣
        mGetRewardTextLineObj                = UIGameObject.transform.       Find("Word_PRE"  ).gameObject                           ;             //輪盤轉出結果後彈出的字
        mGetRewardLineText                   = mGetRewardTextLineObj .transform.Find("Word/Text").GetComponent<Text>();                       //輪盤轉出結果後彈出的字的物件
        //-------(綁按鈕功能)
        EventTriggerListener.Get(mSpinButton).onClick = (obj) =>
        {
            mTurnC.TouchToDefultSpin();//觸發輪盤
        };
    }
    public override void showUI()
    {
        base.showUI();

        
    }
    /// <summary>
    /// Expects an `SRewardDailyRouletteResponse` as the first argument; without arguments the
    /// window closes at once.
    /// </summary>
    public override void showUI(params object[] args)
    {
        base.showUI();
        if (args != null)
        {
            SRewardDailyRouletteResponse dailyData = (SRewardDailyRouletteResponse)args[0];
            SetRouletteData(dailyData);//刷新資料
        }
        else
        {
            CloseUI();// 沒有相關資料 隨便關閉 [UIagent證明]
        }
    }
    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
    //功能性函數
    private void DPrint(string Log)
    {
    }
    //====(Console 接收到資料 待處理檢查)
    private void SetRouletteData(object msg)//正常開啟UI
    {
        mCanvasGroup.alpha = 1;
        mSpinButton.GetComponent<Image>().raycastTarget = true;
        DPrint("設定輪盤資料 & 獎勵資料");
        IsServerSuccess_Drag = false;
        IsPlayerSuccess_Drag = false;
        IsServerGetReward = false;
        IsPlayerGetReward = false;
        //UI渲染
        mTurnC.FrameLightObj            .SetActive(false);
        mGetRewardBakLight              .SetActive(false);
        mGetRewardMoneyEf               .SetActive(false);
        mGetRewardMoneyEf2              .SetActive(false);
        mGetRewardTextLineObj           .SetActive(false);
        //====
        SRewardDailyRouletteResponse dailyData = (SRewardDailyRouletteResponse)msg;
        mNowPlayerData = new DailyWheelinRewardData(dailyData);//進行資料掏空 方便之後操作
        // Passes the wheel three callbacks: the weak-spin warning, a drag-finished callback that
        // sets the player flag and tries to advance, and the spin request sender.
        mTurnC.Init(GameRun_NotEnoughPower ,() =>
        {
            IsPlayerSuccess_Drag = true;//玩家Drag完成
            FinishGetProcess();
        },  ServerSend_ReadySpin);
        mTurnC.SetTextS(mNowPlayerData.AllTextS);                       //送入輪盤文字
        // The result text is read from the slice at the winning index, so the index has to fall
        // inside the slice list.
        mGetRewardLineText.text = mNowPlayerData.AllTextS[mNowPlayerData.GetRewardIndex];
        //====
        if (!mNowPlayerData.IsCanDrag && mNowPlayerData.IsCanGetReward)
        { //不能轉 but 要領獎
            Open_SkipGame(mNowPlayerData.GetRewardIndex);//開啟略過遊戲直接動畫播放 結果編號
        }
        else if (mNowPlayerData.IsCanDrag && !mNowPlayerData.IsCanGetReward)
        { //可以轉 but 不能領獎
            Open_NormalGame();//開啟正常遊戲
        }
        else
        { //不能轉 不能領獎
            DPrint("沒有資格 轉動 & 領獎");
            CloseUI();//關閉我
        }
    }
    void Open_NormalGame()
    {
        DPrint("開啟正常流程輪盤");
        mTurnC.SetDragResult(mNowPlayerData.GetRewardIndex);//等待伺服器資料決定 DragTo去哪
    }
    /// <summary>
    /// Moves the wheel straight to the result and sets both drag flags, so `FinishGetProcess` goes
    /// on to the reward at once.
    /// </summary>
    void Open_SkipGame(int finishNum)
    {
        DPrint("開啟結果輪盤(結果編號");
        mTurnC.SetSkipDragResult(finishNum);
        IsPlayerSuccess_Drag = true;
        IsServerSuccess_Drag = true;
        //再確認Result結果 -> 直接下階段
        FinishGetProcess();
    }
    
    /// <summary>
    /// Does nothing until both drag flags are set, so whichever of the server reply or the player's
    /// drag comes second starts the reward coroutine.
    /// </summary>
    void FinishGetProcess()
    {
        if (!IsServerSuccess_Drag||!IsPlayerSuccess_Drag){return;}//等雙方回應
        DPrint("中獎流程");
        GameMain.instance.StartCoroutine(GetRewardRun());//演示獲得獎勵的方式
        
    }
    /// <summary>
    /// Runs after both the reward reply and the animation finish, in either order.
    /// </summary>
    void FinishToClose()
    {
        if (!IsServerGetReward||!IsPlayerGetReward){return;}//等雙方回應
        DPrint("領獎流程結束");
        CloseUI();//關閉我
    }
    #region 檢查處理用
    void GameToRun()
    {
    }
   
    /// <summary>
    /// Runs when the spin request gets no reply within its 10-second limit; both box callbacks
    /// close the window.
    /// </summary>
    void Timeout_GameRun(object obj)
    {
        DPrint("開始轉輪盤協定逾時處理");
        var confirmtext = StringTable_AMFConfig.instance.GetString(10007);
        UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(confirmtext,MessageBoxType.BOX_OK, (object p)=> { CloseUI(); }, null, null, null, false, (object p)=> { CloseUI(); }
            , false, 7, 548);
    }
    void Timeout_GetReward(object obj)
    {
        DPrint("領獎協定逾時處理");
        var confirmtext = StringTable_AMFConfig.instance.GetString(10007);
        UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(confirmtext, MessageBoxType.BOX_OK, (object p) => { CloseUI(); }, null, null, null, false, (object p) => { CloseUI(); }
            , false, 7, 548);
    }
    /// <summary>
    /// `DOKill(true)` first completes any running tween on the wheel, so repeated weak spins do not
    /// stack their shakes.
    /// </summary>
    void GameRun_NotEnoughPower()
    {
        //<LANG>力量不足</LANG>
        DPrint("轉動力量不夠相關判斷");
        UIManager.instance.GetUI<MessageLineUI>().MessagLineShow(StringTable_AMFConfig.instance.GetString(60200459), true);
        mTurnC.transform.DOKill(true);
        mTurnC.transform.DOShakePosition(0.3f, 30, 20, 40);
    }
    #endregion
    void CloseUI()
    {
        hideUI();
    }
    #region 通訊
    void ServerSend_CheckRun()
    {
        CRewardDailyRouletteRequest request = new CRewardDailyRouletteRequest();
        request.setType(0);
        MessageHandler.instance.send(MessageTypeID.C_REWARD_DAILY_ROULETTE_REQUEST, MessageTypeID.S_REWARD_DAILY_ROULETTE_RESPONSE, request, SetRouletteData);
    }
    void ServerGet_CheckRun(object serverdata)
    {
        SRewardDailyRouletteResponse response = (SRewardDailyRouletteResponse)serverdata;
        if (response == null) { }
        if (response.getErrorCode() != 0) { }
    }
    /// <summary>
    /// Turns off raycasts on the spin button before sending type 1, so the button cannot send a
    /// second request. Only `SetRouletteData` turns it back on.
    /// </summary>
    void ServerSend_ReadySpin()
    {
        mSpinButton.GetComponent<Image>().raycastTarget = false;
        CRewardDailyRouletteRequest request = new CRewardDailyRouletteRequest();
        request.setType(1);
        request.setOrderID(mNowPlayerData.OrderID);
        MessageHandler.instance.send(MessageTypeID.C_REWARD_DAILY_ROULETTE_REQUEST, MessageTypeID.S_REWARD_DAILY_ROULETTE_RESPONSE, request, ServerGet_ReadySpin, Timeout_GameRun, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.NONE, 10f);

    }
    void ServerGet_ReadySpin(object serverdata)
    {
        SRewardDailyRouletteResponse response = (SRewardDailyRouletteResponse)serverdata;
        // For spin and reward replies, error code 1 is the success value and anything else is a
        // failure.
        if (response.getErrorCode() != 1) {
            //錯誤
            DPrint("滾動回傳失敗" + "(" + response.getErrorCode() + ")");
            var confirmtext = StringTable_AMFConfig.instance.GetString(60200460) + "(" + response.getErrorCode() + ")";
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(confirmtext, MessageBoxType.BOX_OK, (object p) => { CloseUI(); }, null, null, null, false, (object p) => { CloseUI(); }
                , false, 7, 548);
        }
        else {
            IsServerSuccess_Drag = true;
            FinishGetProcess();
        }
    }
    /// <summary>
    /// Type 2 claims the reward for the same order; its reply sets the server half of the close
    /// condition.
    /// </summary>
    void ServerSend_ReadyGetReward()
    {
        CRewardDailyRouletteRequest request = new CRewardDailyRouletteRequest();
        request.setType(2);
        request.setOrderID(mNowPlayerData.OrderID);
        MessageHandler.instance.send(MessageTypeID.C_REWARD_DAILY_ROULETTE_REQUEST, MessageTypeID.S_REWARD_DAILY_ROULETTE_RESPONSE, request, ServerGet_ReadyGetReward, Timeout_GetReward, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.NONE, 10f);

    }
    void ServerGet_ReadyGetReward(object serverdata)
    {
        SRewardDailyRouletteResponse response = (SRewardDailyRouletteResponse)serverdata;
        if (response.getErrorCode() != 1)
        {
            //錯誤
            DPrint("領獎失敗" + "(" + response.getErrorCode() + ")");
            var confirmtext = StringTable_AMFConfig.instance.GetString(60200461) + "(" + response.getErrorCode() + ")";
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(confirmtext, MessageBoxType.BOX_OK, (object p) => { CloseUI(); }, null, null, null, false, (object p) => { CloseUI(); }
                , false, 7, 548);
        }
        else
        {
            IsServerGetReward = true;
            FinishToClose();
        }
    }
    #endregion
    /// <summary>
    /// Runs on `GameMain`'s coroutine host. It waits 0.5 s and sends the claim, so the reply can
    /// arrive while the animation plays. `RewardRate` picks the show. Rate 0 gets only the frame
    /// light, about 3 s in total. Rate 2 uses the second money effect. Rate 1 and any other value
    /// use the first effect, about 6.5 s each (0.5 + 1 + 2.5 + 1.5 + 1 fade).
    /// </summary>
    IEnumerator GetRewardRun()
    {
        yield return new WaitForSeconds(0.5f);
        ServerSend_ReadyGetReward();
        mTurnC.FrameLightObj.SetActive(true);//顯示白框
        AudioManager.instance.EffectSound_Play(10047,0.8f);
        switch (mNowPlayerData.RewardRate)
        {
            case 0:
                yield return new WaitForSeconds(1.5f);
                break;
            case 1:
                yield return new WaitForSeconds(1f);
                AudioManager.instance.EffectSound_Play(10048, 0.8f);
                mGetRewardBakLight.SetActive(true);//背後發光
                mGetRewardMoneyEf.SetActive(true);//中央獎勵顯示
                // The text line stays on until the final fade.
                mGetRewardTextLineObj.SetActive(true);//文字顯示
                yield return new WaitForSeconds(2.5f);
                mGetRewardBakLight.SetActive(false);//背後發光
                mGetRewardMoneyEf.SetActive(false);//中央獎勵顯示
                yield return new WaitForSeconds(1.5f);
                break;
            case 2:
                yield return new WaitForSeconds(1f);
                AudioManager.instance.EffectSound_Play(10048, 0.8f);
                mGetRewardBakLight.SetActive(true);//背後發光
                mGetRewardMoneyEf2.SetActive(true);//中央獎勵顯示
                mGetRewardTextLineObj.SetActive(true);//文字顯示
                yield return new WaitForSeconds(2.5f);
                mGetRewardBakLight.SetActive(false);//背後發光
                mGetRewardMoneyEf2.SetActive(false);//中央獎勵顯示
                yield return new WaitForSeconds(1.5f);
                break;
            default:
                yield return new WaitForSeconds(1f);
                AudioManager.instance.EffectSound_Play(10048, 0.8f);
                mGetRewardBakLight.SetActive(true);//背後發光
                mGetRewardMoneyEf.SetActive(true);//中央獎勵顯示
                mGetRewardTextLineObj.SetActive(true);//文字顯示
                yield return new WaitForSeconds(2.5f);
                mGetRewardBakLight.SetActive(false);//背後發光
                mGetRewardMoneyEf.SetActive(false);//中央獎勵顯示
                yield return new WaitForSeconds(1.5f);
                break;
        }
        mCanvasGroup.DOFade(0,1);
        yield return new WaitForSeconds(1f);
        IsPlayerGetReward = true;
        FinishToClose();//目前只有這裡判定關閉
    }

    #region 結構(結構整理全數課題)
    /// <summary>
    /// A copy of the response fields so later steps do not cast the message again.
    /// </summary>
    struct DailyWheelinRewardData
    {
        public List<string> AllTextS;                   //遊戲的文字結果(輪盤擺放上面的 拿來送輪盤)
        /// <summary>
        /// Index into `AllTextS` of the slice the wheel must stop on.
        /// </summary>
        public int          GetRewardIndex;             //服務器要接到的玩家在 輪盤中的編號(代表運算轉出來的結果 隨該遊戲需求定義 例如 0~5 可接五個數字代表大小輪動會到哪裡
        public int          RewardRate;                 //控制轉出結果後的獎勵展示程度
        public bool         IsCanDrag;                  //玩家是否能操作拖曳
        public bool         IsCanGetReward;             //玩家是否能領取獎勵
        public string       OrderID;                    //一次遊戲的代碼
        public DailyWheelinRewardData(SRewardDailyRouletteResponse serverdata)
        {
            AllTextS = serverdata.getRoulette();
            GetRewardIndex  = serverdata.getBingoIDX();                          
            RewardRate      = serverdata.getRewardLevel();                      
            IsCanDrag       = serverdata.getisCanSpin();            //可以成轉動遊戲
            IsCanGetReward  = serverdata.getisCanGetReward();       //可以領獎
            OrderID         = serverdata.getOrderID();              //遊戲識別碼
        }
    }
    #endregion
    //====組一個呼叫程式static
    /// <summary>
    /// 每日輪盤獎勵Port
    /// </summary>
    public static void Port_DailyWheelingRewrd_Check()
    {
        CRewardDailyRouletteRequest request = new CRewardDailyRouletteRequest();
        request.setType(0);
        MessageHandler.instance.send(MessageTypeID.C_REWARD_DAILY_ROULETTE_REQUEST, MessageTypeID.S_REWARD_DAILY_ROULETTE_RESPONSE, request, Get_DailyWheelingRewrd_Check);
    }
    /// <summary>
    /// True when the response allows either a spin or a reward claim.
    /// </summary>
    static bool GetShow(object serverobj)
    {
        SRewardDailyRouletteResponse response = (SRewardDailyRouletteResponse)serverobj;
        if (response.getisCanGetReward() || response.getisCanSpin())
        {
            //可以轉 || 可以領
            return true;
        }
        else
        {
            return false;
        } 
    }
}
