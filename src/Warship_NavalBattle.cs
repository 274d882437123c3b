/*
 * Plays fixed AudioManager sound effects at volume 0.8 from Fire and ReelSound; WildEnd does
 * nothing.
 */
using UnityEngine;
using DG.Tweening;

public class Warship_NavalBattle : MonoBehaviour {

    public void Fire()
    {
        AudioManager.instance.EffectSound_Play(160014, 0.8f, false, 0);
    }
    public void WildEnd()
    {

    }
    public void ReelSound()
    {
        AudioManager.instance.EffectSound_Play(160024, 0.8f, false, 0);
    }
}
