/*
 * Names chat room kinds, with NONE at 0 ahead of PUBLIC through SERVICE.
 */
using UnityEngine;

public enum ChatRoomType
{
    NONE,
    PUBLIC,
    PRIVATE,
    GROUPS,
    SERVICE,
}
