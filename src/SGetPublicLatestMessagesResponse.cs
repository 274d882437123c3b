/*
 * Holder for a public chat's latest-messages reply. Its error code and message list sit in private
 * fields behind get/set pairs that store and return them without checks; until set, the error code
 * reads 0 and the list reads null.
 */
using System.Collections.Generic;

/// <summary>
/// The latest messages of a public chat channel.
/// </summary>
public class SGetPublicLatestMessagesResponse
{
    private int errorCode;
    private List<ChatMessage> latestMessages;

    public SGetPublicLatestMessagesResponse()
    {
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<ChatMessage> getLatestMessages()
    {
        return latestMessages;
    }

    public void setLatestMessages(List<ChatMessage> latestMessages)
    {
        this.latestMessages = latestMessages;
    }
}
