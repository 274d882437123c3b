/*
 * Offline customer service replies, kept in a list that starts empty.
 */
using System.Collections.Generic;
public class CustomerSerivceOfflineMessage
{
    public List<ChatServiceResponse> offlineList = new List<ChatServiceResponse>();
}
