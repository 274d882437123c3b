/*
 * A UIBase panel on Layer.First with no setup that returns true from HandleEvent for every event.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateGuideUI : UIBase
{
    public UpdateGuideUI() : base(Layer.First)
    {
    }

    public override void init()
    {
    }

    public override void showUI(params object[] args)
    {
        base.showUI(args);
    }

    public override void hideUI()
    {
        base.hideUI();
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
}
