/*
 * Runs a win step in a drama sequence: Begin shows the win window with sound when a score above
 * zero is set and calls End from the window's callback, otherwise it ends at once. End runs the
 * before-end action once, clears it and hands over to the base end.
 */
using System;

public class WinTypeDramaScript : DramaScript
{
    private Action BeforEndEvent = null;
    private bool isPlayingJP;
    private int showScore;
    private WinType winType;

    public WinTypeDramaScript(DramaController dc, int p_score, WinType p_type, Action p_BeforeEndEvent) : base(dc)
    {
        showScore = p_score;
        winType = p_type;
        BeforEndEvent = p_BeforeEndEvent;
    }

    /// <summary>
    /// Leaves the score at zero, so Begin ends straight away.
    /// </summary>
    public WinTypeDramaScript(DramaController dc, Action p_BeforeEndEvent) : base(dc)
    {
        BeforEndEvent = p_BeforeEndEvent;
    }

    public override void Begin()
    {
        if (!isPlayingJP && showScore > 0)
        {
            isPlayingJP = true;
            AudioManager.instance.EffectSound_Stop(EffectSound.Play_event_Dragon_Win);
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Bigwin, false, 0f, 0.8f);
            JPWinUI winUI = JPWinUI.ShowWin(this.winType, this.showScore, delegate()
            {
                this.End();
            });
        }
        else
        {
            this.End();
        }
    }

    public override void End()
    {
        this.isPlayOnce = true;
        if (BeforEndEvent != null)
        {
            BeforEndEvent();
            // Cleared so a repeated End call does not run the action again.
            BeforEndEvent = null;
        }
        base.End();
    }

    public override void ResetSelf(bool need)
    {
        // Drops the pending action, so a later End calls only the base end.
        this.BeforEndEvent = null;
    }

    public override void Update()
    {
    }
}
