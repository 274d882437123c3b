/*
 * Opens the play screen once a hall's seat request comes back: it hides the hall list and the
 * waiting UI and makes itself the main stage's current game. It then gives QuanotraController the
 * remaining items, the draw count and the hall records from the response.
 */
using UnityEngine;

public class QuanotraUI : GameUI, MainStageUI.MainStageInterface
{
    public QuanotraController m_Controller;
    public QuanotraUI() : base(Layer.Last) { }

    public override bool HandleEvent(GameEventArgs evt) { return true; }
    public void BackMainStage() { }

    public bool isPlaying()
    {
        return m_Controller.getQuanotraIsPlaying;
    }

    public void LastPage() { }


    public override void showUI(params object[] args)
    {
        UIManager.instance.SetWaitingUIshow(false);
        UIManager.instance.GetUI<QuanotraHallUI>().hideUI();
        UIManager.instance.SetWaitingUIshow(false);

        // m_Controller is first fetched here, so isPlaying must not be called before the first
        // showUI.
        m_Controller = UIGameObject.GetComponent<QuanotraController>();
        MainStageUI.GameInterface = this;

        // args[0] must be an SQuanotraDoSeatVerifyResponse. A null or wrong type fails on the next
        // call.
        SQuanotraDoSeatVerifyResponse response = args[0] as SQuanotraDoSeatVerifyResponse;

        //剩餘物品
        m_Controller.SetRestOfItems(response.getRestOfItems(), response.getDrawCount());

        //各獎項得獎紀錄
        m_Controller.setHallRecordList(response.getHallRecords());

        //重置返回上一頁
        HotKeyManager.Escmanger.Clear();
        base.showUI();
        HotKeyManager.CloseSystemHotKey = false;

        //BGM
        AudioManager.instance.BGM_Change(BGM.BGM_MGDH_GamePlay, 0.8f);
    }
}
