using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the settings panel's tone picker (a cell of its InfiniteScroll). Row n shows tones 2n
/// and 2n + 1 of Soundlist, each with its name and a mark when it is the chosen one; clicking a tone
/// makes it the only chosen one, and the panel's confirm button saves that choice.
/// </summary>
public class NotifySoundEntry : MonoBehaviour, IInfiniteItem
{
    private const int SOUNDS_PER_ENTRY = 2;

    /// <summary>
    /// The tones of the picker, shared by every row; the last Init sets it.
    /// </summary>
    public static List<SoundDirectory> Soundlist = new List<SoundDirectory>();

    private static List<NotifySoundEntry> s_Entries = new List<NotifySoundEntry>();

    private GameObject[] m_Sounds;
    private Text[] m_SoundNames;
    private GameObject[] m_SoundSelects;

    public int itemIndex { get; set; }

    public void Init(List<SoundDirectory> soundList)
    {
        Soundlist = soundList;
        UpdateData(itemIndex);
    }

    public void CreateData(int index)
    {
        UpdateData(index);
    }

    public void UpdateData(int index)
    {
        Bind();
        itemIndex = index;
        for (int i = 0; i < SOUNDS_PER_ENTRY; i++)
        {
            // The last row of an odd count shows one tone.
            int soundIndex = index * SOUNDS_PER_ENTRY + i;
            bool shown = soundIndex >= 0 && soundIndex < Soundlist.Count;
            m_Sounds[i].SetActive(shown);
            if (shown)
            {
                m_SoundNames[i].text = Soundlist[soundIndex].name;
                m_SoundSelects[i].SetActive(Soundlist[soundIndex].selected);
            }
        }
    }

    private void Bind()
    {
        if (m_Sounds != null)
            return;

        m_Sounds = new GameObject[SOUNDS_PER_ENTRY];
        m_SoundNames = new Text[SOUNDS_PER_ENTRY];
        m_SoundSelects = new GameObject[SOUNDS_PER_ENTRY];
        for (int i = 0; i < SOUNDS_PER_ENTRY; i++)
        {
            int slot = i;
            m_Sounds[i] = transform.Find("Sound" + i).gameObject;
            m_SoundNames[i] = m_Sounds[i].transform.Find("Text").GetComponent<Text>();
            m_SoundSelects[i] = m_Sounds[i].transform.Find("Select").gameObject;
            EventTriggerListener.Get(m_Sounds[i]).onClick += go => SelectSound(itemIndex * SOUNDS_PER_ENTRY + slot);
        }
        s_Entries.Add(this);
    }

    private void SelectSound(int soundIndex)
    {
        for (int i = 0; i < Soundlist.Count; i++)
        {
            Soundlist[i].selected = (i == soundIndex);
        }

        // Every row shows the new choice, so the one chosen before loses its mark.
        s_Entries.RemoveAll(entry => entry == null);
        foreach (NotifySoundEntry entry in s_Entries)
        {
            entry.UpdateData(entry.itemIndex);
        }
    }
}
