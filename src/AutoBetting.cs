using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BacrBetAreaInfo
{
    public float x;
    public float y;
    public float scale;
}

/// <summary>
/// 丟出去的位子表
/// </summary>
public class BacrArrangement
{
    /// <summary>
    /// 丟出來的定位
    /// </summary>
    public BacrBetAreaInfo[] Position;
    private BacrBetAreaInfo[] RandomPos;

    /// <summary>
    /// -1 means no spot has been taken; Add must run before the first getPostion or the index is
    /// out of range.
    /// </summary>
    private int now_pos = -1;

    /// <summary>
    /// 表長度
    /// </summary>
    public byte Length
    {
        get
        {
            return (byte)Position.Length;
        }
    }
    /// <summary>
    /// 是否超過定位表
    /// </summary>
    /// <returns></returns>
    public bool isMax()
    {
        // True once the last spot is reached; Add then stays there, so later chips reuse the final
        // spot.
        if (now_pos >= Position.Length - 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 讀取當下排名
    /// </summary>
    public int GetPos { get { return now_pos; } }

    /// <summary>
    /// 取的當下定位
    /// </summary>
    /// <returns></returns>
    public BacrBetAreaInfo getPostion(bool isRandom)
    {
        if (isRandom)
        {
            // The random path needs RandomPostion to have run first, or RandomPos is null.
            return new BacrBetAreaInfo() { x = RandomPos[now_pos].x - 639, y = RandomPos[now_pos].y - 353, scale = RandomPos[now_pos].scale };
        }
        return new BacrBetAreaInfo() { x = Position[now_pos].x - 639, y = Position[now_pos].y - 353, scale = Position[now_pos].scale };
    }
    /// <summary>
    /// 丟下一個位子
    /// </summary>
    public void Add()
    {
        if (now_pos >= Position.Length - 1)
        {
            return;
        }
        now_pos++;
    }
    /// <summary>
    /// 前往編號為0
    /// </summary>
    public void Clear()
    {
        now_pos = -1;
    }
    /// <summary>
    /// 打亂定位表
    /// </summary>
    public void RandomPostion()
    {
        // RandomPos is a copy of Position, so shuffling leaves Position in its order.
        RandomPos = (BacrBetAreaInfo[])Position.Clone();
        int length = RandomPos.Length;
        // A new Random per call is seeded from the clock, so two calls very close together can
        // give the same order.
        System.Random rd = new System.Random();
        // Fisher–Yates shuffle: each slot swaps with a random slot at or after it, giving every
        // order equal odds.
        for (int i = 0; i < length - 1; i++)
        {
            int p = rd.Next(i, length);
            if (i == p) continue;
            BacrBetAreaInfo temp;
            temp = RandomPos[i];
            RandomPos[i] = RandomPos[p];
            RandomPos[p] = temp;
        }
    }
}
