using System.Collections;
using UnityEngine;

/// <summary>
/// A slot table's own big-win show (SlotMenu.bigWinAnimation): a coroutine that plays the win of
/// the given tier and score and ends when the show is over.
/// </summary>
public abstract class BigWinBase : MonoBehaviour
{
    public abstract IEnumerator ShowWin(WinType winType, int score);
}
