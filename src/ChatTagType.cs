/*
 * Names chat tabs, with NONE at 0 and CUSTOMERSERVICE last at 4.
 */
using UnityEngine;

public enum ChatTagType
{
    NONE,
    PUBLICCHANNEL,
    CHAT,
    FRIENDLIST,
    CUSTOMERSERVICE,
}
