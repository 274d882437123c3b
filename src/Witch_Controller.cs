/*
 * Drives the witch character's Animation clips and voice lines; other code reaches it through the
 * static Instance set by the first Awake. Voice plays a numbered voice clip per accepted call,
 * throttled, and pairs it with a talk or touch clip. Magic sets the bonus type on magic_aluren,
 * plays the magic ring and waits until OnRingEnd clears summoning.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Debuger = DR.Debuger;

public class Witch_Controller : MonoBehaviour
{
    public RawImage renderTexture;
    public static Witch_Controller Instance;
    public Animation anim, anim_effect;
    public GameObject MagicRingObj, Explosion;
    public UnityEngine.Events.UnityAction shake;
    float time;
    string[] attack_loop = new string[]{
        "attack01",
        "attack02",
        "attack03"
    };
    /// <summary>
    /// Clip for each step of the voice cycle; empty entries play the voice only, and the length of
    /// 10 sets the cycle size.
    /// </summary>
    string[] anims = new string[]
    {
        "Idle_talk",
        string.Empty,
        string.Empty,
        "Idle_talk",
        string.Empty,
        string.Empty,
        "Idle_talk",
        "Idle_Touch01",
        "Idle_Touch02",
        "Idle_Touch02"
    };
    public Magic_Aluren magic_aluren;
    int voiceI = 0;
    bool summoning = false;
    void Awake()
    {
        if (Instance == null)
            Instance = this;
    }
    public void Idle_Probability()
    {
        // Random.Range(0, 100) yields 0 to 99, so Idle_Hair plays on about 5% of calls.
        int i = Random.Range(0, 100);

        if (i < 5)
            PlayAnim("Idle_Hair");
    }
    public void StartShake()
    {
        if (shake != null) shake();
    }
    /// <summary>
    /// Ends the wait inside Magic and hides the render texture view.
    /// </summary>
    public void OnRingEnd()
    {
        summoning = false;
        renderTexture.gameObject.SetActive(false);
    }
    /// <summary>
    /// uint.MaxValue marks that no voice clip has been started yet.
    /// </summary>
    private uint vTemp = uint.MaxValue;
    public void Voice()
    {
        // Calls within 2 seconds of the last accepted one are ignored, and a gap of more than 4
        // seconds restarts the cycle at the first line.
        if (Time.time - time < 2) return;
        if (Time.time - time > 4) voiceI = 0;
        time = Time.time;
        // Stops the previous voice first so that lines never overlap.
        if (vTemp != uint.MaxValue)
        {
            AudioManager.instance.EffectSound_StopByPlayingID(vTemp);
        }
        // Indices 0 to 8 build _01 to _09 and index 9 uses _10; e.g. voiceI 2 parses
        // Play_event_Magic_VO_03, and a name missing from EffectSound makes Enum.Parse throw.
        vTemp = AudioManager.instance.EffectSound_Play((EffectSound)System.Enum.Parse(typeof(EffectSound), voiceI >= 9 ? "Play_event_Magic_VO_10" : "Play_event_Magic_VO_0" + (voiceI + 1)), false, 0, 1);
        if (!string.IsNullOrEmpty(anims[voiceI])) PlayAnim(anims[voiceI]);
        voiceI++;
        // Wraps back to 0 after the tenth entry.
        voiceI = voiceI < anims.Length ? voiceI : 0;
    }
    void OnEnable()
    {
        Idle();
    }
    void Attack()
    {
        string _temp = string.Empty;
        // The values 0-32, 33-65 and 66-99 pick the three attack clips; 100 never occurs because
        // the upper limit is excluded.
        int _Probability = Random.Range(0, 100);
        if (_Probability >= 0 && _Probability < 33)
        {
            _temp = attack_loop[0];
        }
        if (_Probability >= 33 && _Probability < 66)
        {
            _temp = attack_loop[1];
        }
        if (_Probability >= 66 && _Probability <= 100)
        {
            _temp = attack_loop[2];
        }
        anim.Play(_temp);
    }
    public void SummonWand()
    {
        // StopAll halts every other clip on anim before the wand clip starts.
        anim.Play("Wand", PlayMode.StopAll);
    }
    public void RecoveryWand()
    {
        anim.Play("attackend");
    }
    public void PlayAnim(string name)
    {
        anim.Play(name);
        // Only Idle_magic has a matching clip played on anim_effect.
        if (name == "Idle_magic")
        {
            anim_effect.Play("Idle_magic_effect");
        }
    }
    public void SummonMagic()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Magic_bonusgo1, false, 0, 0.8f);

        anim.Play("MagicRing");
        anim_effect.Play("MagicRing_effect");
    }
    public void IdleWand()
    {
        anim.Play("Idle_Wand");
    }
    public void Idle()
    {
        anim.Play("Idle_Basic");
    }
    public void Stop()
    {
        anim.Stop();
    }
    public void ShowExplosion()
    {
        // Switching off and then on restarts the explosion's enable-driven effects, even if it is
        // already showing.
        Explosion.SetActive(false);
        Explosion.SetActive(true);
    }
    public void CloseExplosion()
    {
        Explosion.SetActive(false);
    }
    /// <summary>
    /// Sets the bonus type before the ring plays, then yields each frame until OnRingEnd clears
    /// summoning; if OnRingEnd is never called, this coroutine never finishes.
    /// </summary>
    public IEnumerator Magic(Magic_Aluren.BounsType type)
    {
        magic_aluren.m_BounsType = type;
        SummonMagic();
        summoning = true;
        while (summoning) yield return null;
    }
}
