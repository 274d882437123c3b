/*
 * Shows a big-win banner whose tier depends on score divided by bet. The score-based ShowWin
 * pauses background music and plays a sound. It then opens the UI with a callback that restores
 * the saved music after the caller's own callback. showUI schedules two timers: one plays the End
 * animation after the Start clip plus an idle time, and one hides the UI and calls the callback
 * after the End clip. The coroutine overload waits until that callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class JPWinUI : UIBase
{
    /// <summary>
    /// Seconds the banner holds between the Start and End animations.
    /// </summary>
    public const float IdleTime = 4.0f;

    public JPWinUI() : base(Layer.Third) { }

    public bool IsUpdating { get; private set; }

    public static JPWinUI ShowWin(WinType winType, int ammount, Action onEnd = null)
    {
        return UIManager.instance.ShowUI<JPWinUI>(winType, ammount, onEnd);
    }

    public static bool HaveBigWin(int score, int betMoney)
    {
        WinType type;
        return GetBigWinType(score, betMoney, out type);
    }

    public static bool GetBigWinType(int score, int betMoney, out WinType winType)
    {
        // With bet 10, a score of 1500 or more gives Wow, 1200 or more Wowwsc, 800 or more Super,
        // and anything else Big. Below 500 the method returns false, but winType is still set, to
        // Big.
        winType = score >= betMoney * 150 ? WinType.Wow : score >= betMoney * 120 ? WinType.Wowwsc : score >= betMoney * 80 ? WinType.Super : WinType.Big;
        if (score < betMoney * 50) return false;
        return true;
    }

    public static JPWinUI ShowWin(int score, int betMoney, Action onEnd = null)
    {
        WinType winType;
        // With no big win, the callback runs at once, null is returned and the music is untouched.
        if (!GetBigWinType(score, betMoney, out winType))
        {
            if (onEnd != null)
                onEnd();
            return null;
        }
        //小遊戲暫停背景音樂
        string temp = AudioManager.instance.getNowBGMState;
        AudioManager.instance.BGM_Change(BGM.event_empty);

        // If onEnd is null, Combine yields just the music restore.
        onEnd = (Action)Delegate.Combine(onEnd, new Action(delegate
        {
            AudioManager.instance.BGM_Change(temp, BGMType.BGM);
        }));

        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Bigwin);
        return UIManager.instance.ShowUI<JPWinUI>(winType, score, onEnd);
    }

    public static IEnumerator ShowWin(int score, int betMoney)
    {
        bool isEnd = false;
        ShowWin(score, betMoney, () => isEnd = true);
        // If no big win occurs, the callback has already run inside ShowWin, so this finishes at
        // once.
        yield return new WaitWhile(() => !isEnd);
    }

    public override void showUI(params object[] args)
    {
        HotKeyManager.IsBigWin = true;

        // args[0] is the title frame index, args[1] the score text and args[2] an optional Action.
        GetUIComponent<SpriteSheetOld>("root/Title").State.Index = (int)args[0];
        GetUIComponent<Text>("root/Score/Text").text = args[1].ToString();

        GetUIComponent<Animator>("root").Play("Start", 0, 0);

        Image img = GetUIComponent<Image>("root/Title");
        img.material.SetFloat("_Speed", 2);
        img.material.SetFloat("_Angle", 16);
        img.material.SetFloat("_Strength", 1.6f);

        float duration = GetAnimationLength(GetUIComponent<Animator>("root"), "Start");
        float durationEnd = GetAnimationLength(GetUIComponent<Animator>("root"), "End");
        // Example: with a 1.5 s Start clip and a 0.5 s End clip, End plays at 5.5 s and the UI
        // hides at 6 s.
        TimerManager.instance.addEvent(duration + IdleTime, (o) =>
        {
            GetUIComponent<Animator>("root").Play("End", 0, 0);
        }, 1);
        TimerManager.instance.addEvent(duration + IdleTime + durationEnd, (o) =>
        {
            hideUI();
            IsUpdating = false;

            if (args[2] != null)
                ((Action)args[2]).Invoke();
        }, 1);

        IsUpdating = true;
        base.showUI();
    }

    public override void hideUI()
    {
        HotKeyManager.IsBigWin = false;
        base.hideUI();
    }

    private float GetAnimationLength(Animator anim, string sClipName)
    {
        if (anim != null)
        {
            var animController = anim.runtimeAnimatorController;

            var animationClips = animController.animationClips;

            for (int i = 0; i < animationClips.Length; i++)
            {
                if (animationClips[i].name == sClipName)
                {
                    return animationClips[i].length;
                }
            }
        }
        // Returns 0 when the animator is null or no clip has that name, so the timers fire
        // earlier.
        return 0.0f;
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        // Reports every event as handled.
        return true;
    }
}
