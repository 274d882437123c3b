/*
 * Plays a timed effect for a result. It shows this object, tints the first material of every
 * listed mesh renderer by the type string and plays two sounds. It then starts animation on
 * symbols 0 to 8, sets the menu score and waits three seconds. Finally it stops the animation and
 * hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hallloween_OverallAnimation : MonoBehaviour
{
    public GameObject[] Effects;
    public MeshRenderer[] MeshRenderers;
    public HalloweenSlotMachine m_slotMachine;
    public SlotMenu slotMenu;

    /// <summary>
    /// This is a coroutine, so it runs only when started with StartCoroutine, and it lasts about
    /// three seconds.
    /// </summary>
    public IEnumerator ShowOverall(string _type , int score)
    {
        gameObject.SetActive(true);
        // A type that matches no case keeps opaque white.
        Color _color = Color.white;
        switch (_type)
        {
            //紅
            case "10":
            case "11":
            case "12,11,10_MIX":
                _color = new Color(1, 0.06666667f, 0.06666667f, 0.5f);
                break;
            //橘
            case "4":
            case "5":
            case "6,5,4_MIX":
                _color = new Color(0.7058824f, 0.3294118f, 0.1254902f, 0.5f);
                break;
            //黑,紫
            case "7":
            case "8":
            case "9,8,7_MIX":
                _color = new Color(0, 0.9176471f, 1, 0.5f);
                break;
            //綠
            case "1":
            case "2":
            case "3,2,1_MIX":
                _color = new Color(0.03921569f, 0.4431373f, 0.1254902f, 0.5f);
                break;
        }
        for (int i = 0; i< MeshRenderers.Length; i++)
        {
             // Sets the shader property _TintColor, giving every listed renderer the same color.
             MeshRenderers[i].materials [0] .SetColor ("_TintColor", _color);
        }

        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_ShowAll, false, 0f, 0.8f);
     AudioManager.instance.EffectSound_Play(EffectSound.Play_event_ShowAllEffect, false, 0f, 0.8f);
        // The same array is passed to the stop call, so it stops exactly what was started.
        int[] symbols = new int[] {0,1,2,3,4,5,6,7,8 };
        m_slotMachine.SymbolAnimPlay(symbols);
        // The score is set at the start, while the effect is playing.
        slotMenu.Score=score;
        yield return new WaitForSeconds(3);

        m_slotMachine.SymbolAnimStop(symbols);
        gameObject.SetActive(false);
    }
}
