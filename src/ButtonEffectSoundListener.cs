using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The sounds of a button: one when it is clicked and one when the pointer comes onto it
/// (EffectSound.None for no sound).
/// </summary>
public class ButtonEffectSoundListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
{
    public EffectSound m_ClickSound = EffectSound.None;

    public EffectSound m_EnterSound = EffectSound.None;

    public static void SetButtonSound(GameObject go, EffectSound clickSound, EffectSound enterSound = EffectSound.None)
    {
        ButtonEffectSoundListener listener = go.GetComponent<ButtonEffectSoundListener>();
        if (listener == null)
        {
            listener = go.AddComponent<ButtonEffectSoundListener>();
        }

        listener.m_ClickSound = clickSound;
        listener.m_EnterSound = enterSound;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Play(m_ClickSound);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Play(m_EnterSound);
    }

    private static void Play(EffectSound sound)
    {
        if (sound != EffectSound.None)
        {
            AudioManager.instance.EffectSound_Play(sound);
        }
    }
}
