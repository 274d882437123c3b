/*
 * Relays button presses to EventField handlers, with each public On… method invoking the field of
 * the matching name, and plays click sounds for bet and spin buttons. It also holds the start gear
 * object and several button references for other code to use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 魔術桶，event統合
/// </summary>
public class MagicEvent : MonoBehaviour
{
    /// <summary>
    /// Paired with the On… methods by name, for example OnButtonSpinClick invokes
    /// onButtonSpinClick.
    /// </summary>
    public EventField onButtonSpinClick;
    public EventField onButtonAllStop;
    public EventField onButtonScore;
    public EventField onButtonNext;
    public EventField onButtonBetClick;
    public EventField onButtonBetMaxClick;
    public EventField onButtonAutoPlayClick;
    public EventField onButtonAutoPlayStopClick;
    public EventField onButtonRecordClick;
    public EventField onButtonInstructionClick;

    public Button buttonVoive;
    public Button buttonAllStop;
    public Button buttonAutoPlay;
    public Button buttonAutoPlayStop;

    public GearsGameObject gearsGameObjectStart;
    public Button buttonSpin;
    public Button betBtn;
    public Button betMaxBtn;

    /// <summary>
    /// Each relay calls Invoke on its field directly, with no check of its own before the call.
    /// </summary>
    public void OnButtonSpinClick()
    {
        onButtonSpinClick.Invoke();
    }
    public void OnButtonAllStop()
    {
        onButtonAllStop.Invoke();
    }
    public void OnButtonScore()
    {
        onButtonScore.Invoke();
    }
    public void OnButtonNext()
    {
        onButtonNext.Invoke();
    }
    public void OnButtonBetClick()
    {
        onButtonBetClick.Invoke();
    }
    public void OnButtonBetMaxClick()
    {
        onButtonBetMaxClick.Invoke();
    }
    public void OnButtonAutoPlayClick()
    {
        onButtonAutoPlayClick.Invoke();
    }
    public void OnButtonAutoPlayStopClick()
    {
        onButtonAutoPlayStopClick.Invoke();
    }

    public void OnButtonRecordClick()
    {
        onButtonRecordClick.Invoke();
    }

    public void OnButtonInstructionClick()
    {
        onButtonInstructionClick.Invoke();
    }

    /// <summary>
    /// Plays the same Play_UI_BET sound that MagicBonusD plays when a box is picked.
    /// </summary>
    public void ButtonEffectSound()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_UI_BET, false, 0, 0.8f);
    }

    /// <summary>
    /// Uses the same arguments as ButtonEffectSound but plays the spin sound instead.
    /// </summary>
    public void ButtonEffectSoundSpin()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_UI_Spin, false, 0, 0.8f);
    }
}
