/*
 * Plays one timed step of a drama sequence. Begin starts the Play coroutine on the controller.
 * Play fills the two combo texts, shows the image and the group, and for a big combo runs the Roar
 * animation and the growl sound. It then calls the optional score callback, waits showTime
 * seconds, hides the group again and calls End. Update is empty because all the timing lives in
 * the coroutine, and ResetSelf hides the group only when asked to.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drama step that shows the money of one bonus round as a combo: the round's number and money,
/// a roar of the dragon god when the round pays big, and the score shown on the game's screen.
/// </summary>
public class ShowComboDrama : DramaScript
{
    /// <summary>
    /// This is the number of seconds the combo stays on screen. Play reads it only when it reaches
    /// its wait, so a change made before that point still takes effect.
    /// </summary>
    public float showTime = 1.5f;

    private GameObject comboGroup;
    private Image comboImage;
    private Text comboIndexText;
    private string comboIndex;
    private Text comboScoreText;
    private string comboScore;
    private Animator dragonGod;
    private bool isBigCombo;
    private Action onChangeScore;

    public ShowComboDrama(DramaController dc, GameObject comboGroup, Image comboImage, Text comboIndexText, string comboIndex,
        Text comboScoreText, string comboScore, Animator dragonGod, bool isBigCombo, Action onChangeScore) : base(dc)
    {
        this.comboGroup = comboGroup;
        this.comboImage = comboImage;
        this.comboIndexText = comboIndexText;
        this.comboIndex = comboIndex;
        this.comboScoreText = comboScoreText;
        this.comboScore = comboScore;
        this.dragonGod = dragonGod;
        this.isBigCombo = isBigCombo;
        this.onChangeScore = onChangeScore;
    }

    public override void Begin()
    {
        controller.StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Combo, false, 0, 0.8f);
        comboIndexText.text = comboIndex;
        comboScoreText.text = comboScore;
        // The image is switched on here, but only the group is hidden at the end, so the image
        // stays active after this step.
        comboImage.gameObject.SetActive(true);
        comboGroup.SetActive(true);
        if (isBigCombo)
        {
            dragonGod.Play("Roar");
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Growl, false, 0, 0.8f);
        }
        // The score callback is optional, and null skips it. Because it runs before the wait, the
        // score changes while the combo is still shown.
        if (onChangeScore != null)
        {
            onChangeScore();
        }

        yield return new WaitForSeconds(showTime);

        comboGroup.SetActive(false);
        End();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Hides the group only when need is true. The combo texts and the image keep their last
    /// values.
    /// </summary>
    public override void ResetSelf(bool need)
    {
        if (need)
        {
            comboGroup.SetActive(false);
        }
    }
}
