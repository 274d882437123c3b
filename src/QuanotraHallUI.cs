using System.Collections.Generic;
using UnityEngine;

public class QuanotraHallUI : UIBase
{
    /// <summary>
    /// 大廳List
    /// key要為halltype
    /// 若要新增大廳或是事件設定請看init()
    /// </summary>
    public List<QuanotraHallOption> hallOptions;

    /// <summary>
    /// Fetched in init. It is only valid after init runs on the UI object.
    /// </summary>
    Quanotra_Gamehall m_GamehallController;

    public Quanotra_Gamehall getGamehallController
    {
        get { return m_GamehallController; }
    }

    /// <summary>
    /// Uses the Last layer, the same one QuanotraUI uses.
    /// </summary>
    public QuanotraHallUI() : base(Layer.Last) { }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    public override void init()
    {
        m_GamehallController = UIGameObject.GetComponent<Quanotra_Gamehall>();
    }

    public override void showUI(params object[] args)
    {
        // The BGM is only switched when it is not already playing, so coming back to the hall
        // doesn't restart the track.
        if (!AudioManager.instance.IsPlaying("BGM_MGDH_List"))
        {
            AudioManager.instance.BGM_Change(BGM.BGM_MGDH_List, 0.6f);
        }
        // args[0] must be a List<QuanotraHallOption>. Any other type turns into null and setInfo then
        // fails.
        hallOptions = args[0] as List<QuanotraHallOption>;

        m_GamehallController.setInfo(hallOptions);
        base.showUI();
    }
}
