/// <summary>
/// Members run in play order, so the underscore names give the flow from _None through _StageEnd_2.
/// </summary>
public enum ESangoUIState {
    _None, //前置方便判斷狀態, 這個狀態代表尚未開始, 如退出時

    _StageReady_1,  // 遊戲準備中
    _StageReady_2,  // 遊戲準備中

    _Playing, //盤面滾動

    _PlayingShowPhase1, //連線開始
    _PlayingShowPhase2,
    _PlayingShowPhase3,

    _EndReady, //遊戲結束, 轉號及收分

    //PS:原本還有ScratchWarring, 但是一般客戶端應該無須外部狀態通知這個, 他會自己計時後採取行為, 故不需要列入外部狀態
    _ShowResult, //顯示結果面版後, 確定要取消走下個流程(扣分...等等)

    _StageEnd_1, //ResultDoneConfirm
    _StageEnd_2, //開始扣分
}
