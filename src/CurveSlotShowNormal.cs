/*
 * Drives the reels through an ordered chain of CurveShowState objects and maps symbol ids to
 * sprites. The public GetShow starts a spin: it records the start time, calls Init on every state,
 * clears each slot's progress and returns a delegate to the private GetShow. That delegate walks
 * each slot forward through curveShows. It never returns to an earlier state until the next spin
 * starts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
/// <summary>
/// 扩展Curveshow控制方法数据类
/// </summary>
public class CurveSlotShowNormal : CurveSlotShow
{

    [SerializeField]
    Sprite[] symbolSprites;

    [SerializeField]
    CurveShowState[] curveShows;

    float startTime;

    public Sprite[] GetSprites()
    {
        return symbolSprites;
    }

    float DeltaTime()
    {
        // Seconds since the last call to the public GetShow.
        return Time.time - startTime;
    }
    Dictionary<int, ChildList<Image>> symbols = new Dictionary<int, ChildList<Image>>();
    Dictionary<int, int> slotsStates = new Dictionary<int, int>();

    public override CurveSlotShowGetter GetShow()
    {
        startTime = Time.time;
        foreach (var curveShow in curveShows)
        {
            curveShow.Init();
        }
        slotsStates.Clear();
        // Wraps the private overload, so every later request reads the startTime and slotsStates
        // set here.
        return new CurveSlotShowGetter(GetShow);
    }

    AnimationCurve GetShow(int slotIndex, out Action<Transform> symbolSetter)
    {
        if (!slotsStates.ContainsKey(slotIndex))
        {
            slotsStates[slotIndex] = 0;
        }
        // slotsStates stores the slot's position in the chain. A state that returns a curve keeps
        // it there; a null moves it on. Example: with [Rate, WaitResult], a slot spins on Rate
        // until its time runs out, then on WaitResult until its ids are used up.
        for (; slotsStates[slotIndex] < curveShows.Length; slotsStates[slotIndex]++)
        {
            var ret = curveShows[slotsStates[slotIndex]].GetCurve(slotIndex, DeltaTime(), out symbolSetter);
            if (ret == null)
            {
                continue;
            }
            else
            {
                return ret;
            }
        }
        // All states are finished for this slot, so the caller gets a null curve and a null
        // setter.
        symbolSetter = null;
        return null;
    }
    private List<Sprite> randomList;
    public void SymbolRandom(Transform t, int slotindex)
    {
        // Built once and cached. It leaves out null sprites and the sprites at indices 0, 20 and
        // 21, so symbolSprites needs at least 22 entries.
        randomList = randomList ?? new List<Sprite>(symbolSprites.Where(s=>s!=null&&s!=symbolSprites[0]&&s!=symbolSprites[21]&&s!=symbolSprites[20]));
        t.GetComponentInChildren<Image>().sprite = randomList[UnityEngine.Random.Range(0, randomList.Count)];
        // Slots 1 to 3 have a 1% chance of showing the sprite at index 20 instead. Slots 0 and 4
        // have the same chance for index 21.
        if (slotindex == 1 || slotindex == 2 || slotindex == 3)
        {
            if(UnityEngine.Random.Range(0f, 1f) < 0.01f)
            t.GetComponentInChildren<Image>().sprite = symbolSprites[20];
        }
        else if (slotindex == 0 || slotindex == 2 || slotindex == 4)
        {
            if (UnityEngine.Random.Range(0f, 1f) < 0.01f)
            t.GetComponentInChildren<Image>().sprite = symbolSprites[21];
        }
    }

    public override void SetSymbol(Transform symbolTransform, int symbolID)
    {
        symbolTransform.GetComponentInChildren<Image>().sprite = symbolSprites[symbolID];
    }

    public override int GetSymbol(Transform transform)
    {
        // Matches by sprite reference and returns -1 when the image's sprite is not in
        // symbolSprites.
        return new List<Sprite>(symbolSprites).IndexOf(transform.GetComponentInChildren<Image>().sprite);
    }
}
