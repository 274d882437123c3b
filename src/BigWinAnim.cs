using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The big-win show of a prefab (loaded by BigWinLoader): as the JP win window does, it sets the
/// tier's title and the score, plays the Start clip, stays JPWinUI.IdleTime seconds, plays the End
/// clip and ends when that is over.
/// </summary>
public class BigWinAnim : BigWinBase
{
    [SerializeField]
    private SpriteSheetOld title;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Animator animator;

    public override IEnumerator ShowWin(WinType winType, int score)
    {
        title.State.Index = (int)winType;
        scoreText.text = score.ToString();
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Bigwin);

        animator.Play("Start", 0, 0);
        yield return new WaitForSeconds(GetClipLength("Start") + JPWinUI.IdleTime);
        animator.Play("End", 0, 0);
        yield return new WaitForSeconds(GetClipLength("End"));
    }

    /// <summary>
    /// A clip that the controller does not hold counts as 0 seconds.
    /// </summary>
    private float GetClipLength(string clipName)
    {
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
        {
            if (clip.name == clipName)
                return clip.length;
        }
        return 0f;
    }
}
