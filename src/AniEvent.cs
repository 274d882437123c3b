/*
 * Relays an animation's end to code: StartOverReport invokes the OnAniOver subscribers once and
 * then clears them, and StopParticle stops every ParticleSystem below this object.
 */
using System;
using UnityEngine;

/// <summary>
/// 動畫結束時回呼
/// </summary>
public class AniEvent : MonoBehaviour
{
    /// <summary>
    /// 這個必須先寫在對應prefab上
    /// </summary>
    public event Action OnAniOver;
    void StartOverReport()
    {
        if (OnAniOver != null)
        {
            OnAniOver();
            OnAniOver = null;
        }
    }
    void StopParticle()
    {
        foreach (var p in GetComponentsInChildren<ParticleSystem>())
        {
            p.Stop();
        }

    }
}
