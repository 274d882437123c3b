using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One reel of the LNSN machine: five symbol cells of which the grid size show, a spin that rolls
/// random symbols through the cells until the answer comes, and the wild cover that a dragon lays
/// over the whole reel.
/// </summary>
public class LNSNSlot : MonoBehaviour
{
    /// <summary>
    /// The cells from the top.
    /// </summary>
    public SymbolBase[] psdnSymbolAry = new SymbolBase[0];
    public GameObject wildEffect;
    /// <summary>
    /// Seconds between two symbol steps while the reel spins.
    /// </summary>
    public float stepTime = 0.05f;
    /// <summary>
    /// Seconds that the reel rolls on after the stop before it shows the answer.
    /// </summary>
    public float stopTime = 0.2f;
    /// <summary>
    /// Seconds that the wild cover takes to come up.
    /// </summary>
    public float wildEffectTime = 0.5f;

    /// <summary>
    /// The reel's place on the machine, given by the last stop.
    /// </summary>
    public int SlotIndex { get; private set; }
    public int GridSize { get; private set; }
    public bool IsSpinning { get; private set; }

    /// <summary>
    /// Shows the first size cells and hides the others.
    /// </summary>
    public void SetGridSize(int size)
    {
        GridSize = size;
        for (int i = 0; i < psdnSymbolAry.Length; i++)
        {
            psdnSymbolAry[i].gameObject.SetActive(i < size);
        }
    }

    /// <summary>
    /// Puts the symbols of answer in the cells from the top.
    /// </summary>
    public void SetSymbols(int[] answer)
    {
        for (int i = 0; i < psdnSymbolAry.Length && i < answer.Length; i++)
        {
            psdnSymbolAry[i].SetSymbol(answer[i]);
        }
    }

    public void StartSpin()
    {
        for (int i = 0; i < psdnSymbolAry.Length; i++)
        {
            psdnSymbolAry[i].StopWin();
        }
        IsSpinning = true;
        StartCoroutine(Roll());
    }

    /// <summary>
    /// Lets the reel roll stopTime more, then shows answer and calls onStop.
    /// </summary>
    public void StopSpin(int index, int[] answer, Action onStop)
    {
        SlotIndex = index;
        StartCoroutine(Stop(answer, onStop));
    }

    /// <summary>
    /// Brings the wild cover up over the reel (show) or takes it away.
    /// </summary>
    public IEnumerator PlayWildEffect(bool show)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_All_Wild, false, 0, 0.8f);
        yield return new WaitForSeconds(wildEffectTime);
        SetWildEffect(show);
    }

    public void SetWildEffect(bool isShow)
    {
        wildEffect.SetActive(isShow);
    }

    /// <summary>
    /// Each step moves every symbol one cell down and brings a random symbol in at the top.
    /// </summary>
    private IEnumerator Roll()
    {
        while (IsSpinning)
        {
            for (int i = psdnSymbolAry.Length - 1; i > 0; i--)
            {
                psdnSymbolAry[i].SetSymbol(psdnSymbolAry[i - 1].SymbolID);
            }
            if (psdnSymbolAry.Length > 0)
            {
                psdnSymbolAry[0].SetSymbol(UnityEngine.Random.Range((int)LNSN_SMB.WILD, (int)LNSN_SMB.BONUS + 1));
            }
            yield return new WaitForSeconds(stepTime);
        }
    }

    private IEnumerator Stop(int[] answer, Action onStop)
    {
        yield return new WaitForSeconds(stopTime);
        IsSpinning = false;
        SetSymbols(answer);
        onStop();
    }
}
