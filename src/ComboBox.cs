using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drop-down list of ComboBoxItems: the chat channels, or the players that a search found. A
/// tapped item closes the list; a channel item changes the player's channel, asking for the
/// channel's password first when it has one.
/// </summary>
public class ComboBox : MonoBehaviour
{
    public ComboBoxItem selected;

    /// <summary>
    /// The part that opens and closes: the items' panel.
    /// </summary>
    public GameObject itemList;
    public GameObject passwordWindow;
    public InputField passwordInput;
    public Button passwordConfirmBtn;

    private int m_PasswordChannelID;

    private void Awake()
    {
        foreach (ComboBoxItem item in GetComponentsInChildren<ComboBoxItem>(true))
        {
            item.NewSetting(this);
        }
        passwordConfirmBtn.onClick.AddListener(PasswordConfirm);
        passwordWindow.SetActive(false);
    }

    /// <summary>
    /// Closes the list once a word in it is touched.
    /// </summary>
    public void TouchWordClose()
    {
        itemList.SetActive(false);
    }

    /// <summary>
    /// Takes the channel out of the player's channel list and its item out of the list.
    /// </summary>
    public void DeleteChannel(int channelID)
    {
        User.instance.chatRoomData.m_ChannelList.RemoveAll(channel => channel.channelID == channelID);
        foreach (ComboBoxItem item in GetComponentsInChildren<ComboBoxItem>(true))
        {
            if (item.This_ComboBox_TypeMode == ComboBox_TypeMode.ChatWindow_Channel && item.intData == channelID)
            {
                Destroy(item.gameObject);
            }
        }
    }

    public void ChangeChannelRequest(int channelID, bool hasPassword, string channelName)
    {
        if (hasPassword)
        {
            m_PasswordChannelID = channelID;
            passwordInput.text = string.Empty;
            passwordWindow.SetActive(true);
            return;
        }
        UIManager.instance.GetUI<ChatWindow>().ChangeChannel(channelID, string.Empty);
    }

    private void PasswordConfirm()
    {
        passwordWindow.SetActive(false);
        UIManager.instance.GetUI<ChatWindow>().ChangeChannel(m_PasswordChannelID, passwordInput.text);
    }
}
