using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One character's entry on the character-select screen (the SelectPlayerGrid prefab): the texts
/// that SelectPlayerUI fills, the character it stands for, and the marks of the character that
/// receives push notices (the lock) and of the lock-choosing mode.
/// </summary>
public class SelectPlayerGrid : MonoBehaviour
{
    public Text Name;
    public Text Level;
    public Text VIP;
    public Text Money;
    public Text UserState;
    public Image Head;
    public GameObject SelectBG;

    /// <summary>
    /// Shown on the character that push notices go to.
    /// </summary>
    public GameObject LockMark;

    /// <summary>
    /// Shown on every entry while the player chooses the push-notice character.
    /// </summary>
    public GameObject ChoseLockBG;

    /// <summary>
    /// Passes drags on the entry to the list's scroll view.
    /// </summary>
    public ScrollRectDragChild ScrollDragChild;

    public GUID guid;
    public string str_guid;
    public bool IsOnline;
    public bool IsOfflineSpin;

    /// <summary>
    /// Marks this entry as the push-notice character when lockGuid is its character, and unmarks
    /// it otherwise.
    /// </summary>
    public void SetLuck(GUID lockGuid)
    {
        bool isLock = lockGuid != null && guid != null
            && guid.firstId == lockGuid.firstId
            && guid.secId == lockGuid.secId
            && guid.lastId == lockGuid.lastId;
        LockMark.SetActive(isLock);
    }

    /// <summary>
    /// Turns the lock-choosing look of the entry on or off.
    /// </summary>
    public void ChoseLock(bool choose)
    {
        ChoseLockBG.SetActive(choose);
    }
}
