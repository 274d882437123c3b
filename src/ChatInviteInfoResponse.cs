/*
 * Error code plus invites; the list starts empty, not null.
 */
using System.Collections.Generic;
public class ChatInviteInfoResponse
{
    public int errorCode;
    public List<ChatInviteInfo> inviteList = new List<ChatInviteInfo>();
}
