/*
 * Advances the frame index inherited from GearsSprite every rate seconds once enabled. It stops on
 * the last frame, or wraps to the first when loop is set, and it makes the wild image visible when
 * the index reaches showWildCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MagicSpriteSheet : GearsSprite
{
    public bool autoPlay, loop;
    public float rate = 0.03f;
    public Image wild;
    public int showWildCount = 10;
    private void Awake()
    {

    }
    IEnumerator Play()
    {
        while (true)
        {
            if (index + 1 < array.Length)
            {
                index++;
            }
            else if (loop)
            {
                index = 0;
            }
            else
            {
                yield break;
            }

            if (index == showWildCount)
            {
                wild.color = Color.white;
            }
            yield return new WaitForSeconds(rate);
        }
    }
    void OnEnable()
    {
        // Color.white * 0 also zeroes alpha, so the wild image starts fully transparent on each
        // enable.
        wild.color = Color.white * 0;
        index = 0;
        StopAllCoroutines();
        if (autoPlay)
        {
            StartCoroutine(Play());
        }
    }
}
