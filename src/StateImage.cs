/*
 * Selectors built on GearsOld: StateGameObject keeps only the chosen child object active,
 * StateImage copies the chosen sprite into an Image, and SpriteSheetImage steps through those
 * sprites on a repeating Invoke, optionally for a set number of loops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StateGameObject : MonoBehaviour
{
    public GearsGameObject gearsGameObject = new GearsGameObject();

    public StateGameObject()
    {
        gearsGameObject.OnChange = g => 
        {
            foreach (var item in gearsGameObject.List)
            {
                item.SetActive(item == g);
            }
        };
    }
    private void Awake()
    {
        gearsGameObject.Index = 0;
    }
    /// <summary>
    /// 可用枚舉器控制物件序列
    /// </summary>
    [Serializable]
    public class GearsGameObject : GearsOld<GameObject>
    {

    }
}

public class StateImage : MonoBehaviour
{
    public Image image;
    public GearOldSprite gears = new GearOldSprite();

    private void Awake()
    {
        // Wired in Awake, so Index changes made before Awake do not reach the image.
        gears.OnChange = (sprite) =>
        {
            image.sprite = sprite;
        };
    }
    [Serializable]
    public class GearOldSprite : GearsOld<Sprite>
    {

    }
}

public class SpriteSheetImage : StateImage
{
    public bool autoPlay;
    int count = -1;
    int countTemp = -1;
    public float speed = 0.1f;
    void Start()
    {
        if(autoPlay)
        {
            Play(-1);
        }
    }

    void OnChange()
    {
        // Runs one tick after the loop count hits zero, still advancing once: with 4 frames and
        // count 1 from frame 0, frames go 1, 2, 3, then 0 and stop.
        if (countTemp == 0)
        {
            countTemp = count;
            CancelInvoke("OnChange");
        }
        // Decrements when the next frame is the last; -1 never decrements, so it loops forever.
        if (countTemp > 0 && gears.Index + 1 == gears.List.Count - 1)
            countTemp--;
        gears.Index = (gears.Index + 1) % gears.List.Count;
    }

    /// <summary>
    /// 開始播放Sprite Sheet
    /// </summary>
    /// <param name="count">播放次數，-1=無限次</param>
    public void Play( int count = -1)
    {
        countTemp = count;
        this.count = count;
        InvokeRepeating("OnChange", speed, speed);
    }

    public void Stop()
    {
        CancelInvoke("OnChange");
    }

    public void Play(bool play)
    {
        if (play)
        {
            Play();
        }
        else
        {
            Stop();
        }
    }
}
