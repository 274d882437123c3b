using UnityEngine;

/// <summary>
/// The content of a chat row: setting ChatMsg writes the line into the row's bubble text, with its
/// emoticons, before the row is laid out around it.
/// </summary>
public class ChatMsgPanel : MonoBehaviour
{
    public chatType nowChatType;

    private ChatMsg m_ChatMsg;

    public ChatMsg ChatMsg
    {
        get { return m_ChatMsg; }
        set
        {
            m_ChatMsg = value;
            // The panel sits on the row, or on the row's bubble.
            Transform label = transform.Find("Bubble/Text") ?? transform.Find("Text");
            if (label != null)
            {
                label.GetComponent<EmoticonText>().text = m_ChatMsg != null ? m_ChatMsg.Content : string.Empty;
            }
        }
    }
}
