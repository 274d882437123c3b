/*
 * Makes a Button play a sound through AudioManager on each click. A negative id plays the enum
 * sound; any other id plays the sound with that numeric id.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioButton : MonoBehaviour
{
    public Button button;
    public EffectSound sound = EffectSound.Play_UI_BET;
    public int id = -1;

    public void Awake()
    {
        if (button == null) button = GetComponent<Button>();
        // The branch is fixed here in Awake, but each lambda reads sound or id at click time, so
        // later changes to that field still take effect.
        if (id < 0)
        {
            button.onClick.AddListener(() =>
            {
                AudioManager.instance.EffectSound_Play(sound, false, 0f, 0.8f);
            });
        }
        else
        {
            button.onClick.AddListener(() =>
            {
                AudioManager.instance.EffectSound_Play(id, 0.8f, false, 0f);
            });
        }
    }
}
