/*
 * Error code plus messages; the list starts empty, not null.
 */
using System.Collections.Generic;
public class ChatMessageResponse
{
    public int errorCode;
    public List<ChatMessage> chatMessageList = new List<ChatMessage>();
}
