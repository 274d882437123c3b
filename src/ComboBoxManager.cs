using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The option rows of a drop-down list, built under this panel from optionPrefab: one row per
/// option, named after it, whose label shows it and whose tap calls back with its name. A channel
/// option (ChannelInfo) is named by the channel's name and labelled with its player count; the
/// last channel row is drawn as the bottom of the list.
/// </summary>
public class ComboBoxManager : MonoBehaviour
{
    public GameObject optionPrefab;

    private readonly List<GameObject> m_Options = new List<GameObject>();
    private Action<string> m_OnSelect;

    /// <summary>
    /// Replaces the rows with one per option: padding is the room above and below them, itemHeight
    /// the height of a row.
    /// </summary>
    public void ComboBoxSetting(List<object> options, float padding, float itemHeight, Action<string> onSelect, ComboBoxType type)
    {
        m_OnSelect = onSelect;
        foreach (GameObject old in m_Options)
        {
            Destroy(old);
        }
        m_Options.Clear();

        RectTransform panel = GetComponent<RectTransform>();
        panel.sizeDelta = new Vector2(panel.sizeDelta.x, padding + options.Count * itemHeight);

        for (int i = 0; i < options.Count; i++)
        {
            string optionName;
            string label;
            ChannelInfo channel = options[i] as ChannelInfo;
            if (channel != null)
            {
                optionName = channel.name;
                label = channel.name + " (" + channel.length.ToString() + ")";
            }
            else
            {
                optionName = options[i].ToString();
                label = optionName;
            }

            GameObject row = Instantiate(optionPrefab);
            row.name = optionName;
            row.transform.SetParent(transform, false);
            row.SetActive(true);
            RectTransform rowRect = row.GetComponent<RectTransform>();
            rowRect.sizeDelta = new Vector2(rowRect.sizeDelta.x, itemHeight);
            rowRect.anchoredPosition = new Vector2(rowRect.anchoredPosition.x, -padding / 2f - i * itemHeight);
            row.GetComponentInChildren<Text>().text = label;

            if (type == ComboBoxType.CHAT_PUBLICCHANNEL)
            {
                row.GetComponent<ChannelStructure>().SetBottom(i == options.Count - 1);
            }

            string selectName = optionName;
            row.GetComponent<Button>().onClick.AddListener(delegate
            {
                // A tap that ends a drag of the list picks nothing.
                if (UGUIProperty.instance.ScrollRectDraging)
                {
                    return;
                }
                if (m_OnSelect != null)
                {
                    m_OnSelect(selectName);
                }
            });
            ButtonEffectSoundListener.SetButtonSound(row, EffectSound.UI_Confirm, EffectSound.UI_Choose);
            m_Options.Add(row);
        }
    }

    /// <summary>
    /// Relabels the row of this option.
    /// </summary>
    public void UpdateOptions(string optionName, string label)
    {
        foreach (GameObject row in m_Options)
        {
            if (row != null && row.name == optionName)
            {
                row.GetComponentInChildren<Text>().text = label;
            }
        }
    }

    public List<GameObject> GetOptionObjList()
    {
        return new List<GameObject>(m_Options);
    }
}
