/*
 * Runs a list of DramaScript steps one after another. OnDramaStart starts the first step, and each
 * script's End calls PlayNextDramaScirpt to move on. When the index passes the end of the list,
 * the finish callback fires only in the first cycle. With IsLoop set, playback then restarts from
 * index 0 and skips play-once scripts. ResetSelf resets every script and empties the list so it
 * can be refilled for the next run.
 */
using UnityEngine;
using System.Collections.Generic;

public class DramaController : MonoBehaviour
{
    #region variable
    private bool isLoop;
    public bool IsLoop
    {
        get { return isLoop; }
        set { isLoop = value; }
    }

    private List<DramaScript> dramaScriptList = new List<DramaScript>();
    public List<DramaScript> DramaScriptList
    {
        get { return dramaScriptList; }
        set { dramaScriptList = value; }
    }

    public System.Action OnAllDramaExecuteFinished;

    /// <summary>
    /// Starts at -1 so the first increment in PlayNextDramaScirpt lands on index 0.
    /// </summary>
    private int dramaIndex = -1;
    /// <summary>
    /// Counts how many times the list has wrapped; reaching the end raises OnDramaEnd only while
    /// this is still 0.
    /// </summary>
    private int playCycle = 0;

    private DramaScript curDrama;
    private DramaScript preDrama;
    #endregion

    #region method
    private void Start()
    {

    }

    public void OnDramaStart()
    {
        PlayNextDramaScirpt();
    }

    public void OnDramaEnd()
    {
        dramaIndex = -1;

        if (OnAllDramaExecuteFinished != null)
            OnAllDramaExecuteFinished();
    }

    /// <summary>
    /// Scripts marked isPlayOnce are skipped. If every script is play-once and IsLoop is set, the skip loops never
    /// end, and an empty list with IsLoop set fails on the modulo by zero.
    /// </summary>
    public void PlayNextDramaScirpt()
    {
        dramaIndex++;
        if (dramaIndex == dramaScriptList.Count)
        {
            if (playCycle < 1)
            {
                OnDramaEnd();
            }

            if (IsLoop)
            {
                dramaIndex = 0;
                playCycle++;
                dramaIndex %= dramaScriptList.Count;
                while (dramaScriptList[dramaIndex].isPlayOnce)
                {
                    dramaIndex++;
                    dramaIndex %= dramaScriptList.Count;
                }
                curDrama = dramaScriptList[dramaIndex];
                curDrama.Begin();
            }

        }
        else
        {
            // If skipping play-once scripts runs off the end, the index is stepped back one so the
            // recursive call increments it to Count and takes the end-of-list branch. Example:
            // three scripts with the last two play-once, leaving index 0, gives index 1, skips to
            // 2, reaches 3, steps back to 2, and the recursion makes it 3.
            while (dramaScriptList[dramaIndex].isPlayOnce)
            {
                dramaIndex++;
                if (dramaIndex == dramaScriptList.Count)
                {
                    dramaIndex--;
                    PlayNextDramaScirpt();
                    return;
                }
            }
            curDrama = dramaScriptList[dramaIndex];
            curDrama.Begin();
        }

    }

    public void ResetSelf()
    {
        curDrama = null;
        preDrama = null;
        isLoop = false;
        dramaIndex = -1;
        playCycle = 0;

        for (int i = 0; i < dramaScriptList.Count; i++)
            dramaScriptList[i].ResetSelf(true);
        dramaScriptList.Clear();

        OnAllDramaExecuteFinished = null;
    }
    #endregion
}
