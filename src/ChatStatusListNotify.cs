/*
 * Batch of status notices plus an int-to-int member count map; both start empty.
 */
using System.Collections.Generic;
public class ChatStatusListNotify
{
    public List<ChatStatusNotify> statusNotifies = new List<ChatStatusNotify>();
    public Dictionary<int, int> privateGroupMemberCount = new Dictionary<int, int>();
}
