using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings panel's lobby-music picker: one button per SystemMusic, named as the value and
/// labelled with its text. A choice goes to SystemSettingUI.SetMusic and closes the picker.
/// </summary>
public class SelectMusicUI : MonoBehaviour
{
    void Awake()
    {
        foreach (SystemMusic music in Enum.GetValues(typeof(SystemMusic)))
        {
            SystemMusic choice = music;
            GameObject button = transform.Find(music.ToString()).gameObject;
            button.transform.Find("Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(int.Parse(music.GetStringValue()));
            EventTriggerListener.Get(button).onClick += o => Select(choice);
            ButtonEffectSoundListener.SetButtonSound(button, EffectSound.UI_Pick, EffectSound.UI_Choose);
        }
        EventTriggerListener.Get(transform.Find("CloseBtn").gameObject).onClick += o => Close();
        EventTriggerListener.Get(transform.Find("Mask").gameObject).onClick += o => Close();
    }

    /// <summary>
    /// Lets Esc close the picker before the settings panel.
    /// </summary>
    public void AddEsc()
    {
        HotKeyManager.Escmanger.Remove(Close);
        HotKeyManager.Escmanger.Add(Close);
    }

    private void Select(SystemMusic music)
    {
        UIManager.instance.GetUI<SystemSettingUI>().SetMusic(music);
        Close();
    }

    private void Close()
    {
        gameObject.SetActive(false);
        HotKeyManager.Escmanger.Remove(Close);
    }
}
