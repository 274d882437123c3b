using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoreMachine : MonoBehaviour
{
    /// <summary>
    /// 顯示字
    /// </summary>
    public Text text;
    /// <summary>
    /// Tweens the shown number to coin over time.
    /// </summary>
    public void JumpCoinTo(int coin, float time, Ease ease, Action callBack = null)
    {
        // Kills any earlier count still running on this display so two tweens do not write the
        // text.
        DOTween.Kill(this, false);

        // A zero time sets coin at once and calls back synchronously.
        if (time == 0)
        {
            text.text = coin.ToString();
            if (callBack != null)
                callBack();
            return;
        }

        // The start value is parsed from the text, so the text must hold an integer.
        DOTween.To(()=>int.Parse(text.text), i =>
            {
                text.text = i.ToString();
            }, coin, time).SetEase(ease).OnComplete(
            ()=> 
            {
                if (callBack != null)
                    callBack();
            }).SetTarget(this);


    }
}
