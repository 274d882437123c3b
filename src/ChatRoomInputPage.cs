/*
 * Names the chat input pages, EMOTICON at 0 and REDMONEY at 1.
 */
using UnityEngine;

public enum ChatRoomInputPage
{
	EMOTICON,
    REDMONEY,
}
