/*
 * Flashes the direct children of this object, collected once in Awake. The index-based Flash shows
 * one child at a time, stepping through a list on a rescheduled InvokeCoroutine; the timed Flash,
 * Flash2 and FlashAll toggle a set of children from coroutines. Stop ends both styles, deleting
 * the pending InvokeCoroutine and raising a run counter that every toggle coroutine checks each
 * frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlashMachine : MonoBehaviour
{
    /// <summary>
    /// 自动调用反作用协程
    /// </summary>
    InvokeCoroutineGroutp invokeCoroutineGroutp;
    /// <summary>
    /// Most recent step of the index-based Flash, so Stop can delete it.
    /// </summary>
    InvokeCoroutine invokeCoroutine;

    /// <summary>
    /// 停止闪烁
    /// </summary>
    bool isEnd;
    /// <summary>
    /// 每次停止递增, 旧的闪烁协程据此退出
    /// </summary>
    int flashRun;
    /// <summary>
    /// 闪动物件集合
    /// </summary>
    List<Transform> m_list = new List<Transform>();

    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            m_list.Add(transform.GetChild(i));
        }
        invokeCoroutineGroutp = new InvokeCoroutineGroutp(this);
    }

    /// <summary>
    /// 展示某个指定物件 Action<int> onFlash物件展示时调用参数为flash中的index
    /// </summary>
    public void Flash(float rate, int[] list, Action<int> onFlash = null)
    {
        int index = 0;
        Action action = null;
        // Shows only child list[index], reports it, advances index cyclically and reschedules
        // itself after rate: list {2,0} shows child 2, then 0, then 2 again, until Stop. list must
        // be non-empty.
        action = () =>
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                m_list[i].gameObject.SetActive(i == list[index]);
            }

            if (onFlash != null)
                onFlash(list[index]);

            index = ++index % list.Length;
            invokeCoroutine = invokeCoroutineGroutp.Invoke(rate, action);
        };
        action();

    }

    /// <summary>
    /// 闪烁
    /// </summary>
    public void Flash(float delay, float rateShow, float rateHide, int[] flash)
    {
        isEnd = false;
        StartCoroutine(FlashCoroutine(delay, rateShow, rateHide, flash));
    }

    public void FlashAll(float delay, float rateShow, float rateHide)
    {
        List<int> flash = new List<int>();
        for (int i = 0; i < m_list.Count; i++)
        {
            flash.Add(i);
        }
        this.Flash(delay, rateShow, rateHide, flash.ToArray());
    }

    public void Flash2(float delay, float rateShow, float rateHide, int[] flash)
    {
        isEnd = false;
        StartCoroutine(FlashCoroutine(delay, rateShow, rateHide, flash));
    }

    IEnumerator FlashCoroutine(float rateShow, float rateHide, int[] flash, Action onEnd)
    {
        foreach (var item in flash)
            m_list[item].gameObject.SetActive(true);

        yield return new WaitForSeconds(rateShow);

        foreach (var item in flash)
            m_list[item].gameObject.SetActive(false);

        if (onEnd != null)
            onEnd();
    }

    IEnumerator FlashCoroutine(float delay, float rateShow, float rateHide, int[] flash)
    {
        // Capturing the run lets Stop end this coroutine even if a later Flash has already reset
        // isEnd to false.
        int run = flashRun;
        while (!isEnd && run == flashRun && (delay -= Time.deltaTime) > 0) yield return null;

        // Toggling makes the children alternate, each phase lasting rateShow seconds, starting
        // from whatever state they are in.
        foreach (var item in flash)
            m_list[item].gameObject.SetActive(!m_list[item].gameObject.activeSelf);


        float rateShowTemp = rateShow;
        while (!isEnd && run == flashRun && (rateShowTemp -= Time.deltaTime) > 0) yield return null;

        if (isEnd || run != flashRun)
        {
            foreach (var item in flash)
                m_list[item].gameObject.SetActive(false);
        }
        else
        {
            // Zero delay makes the next coroutine toggle within this same frame.
            StartCoroutine(FlashCoroutine(0, rateShow, rateHide, flash));
        }
    }

    public void Stop()
    {
        isEnd = true;
        flashRun++;
        // Children are hidden here only for a pending index-based cycle; toggle coroutines hide
        // their own children once they see the stop.
        if (invokeCoroutine != null)
        {
            invokeCoroutine.Delete();
            foreach (var item in m_list)
            {
                item.gameObject.SetActive(false);
            }
            invokeCoroutine = null;
        }
    }

    public void Close()
    {
        foreach (var item in m_list)
        {
            item.gameObject.SetActive(false);
        }
    }
}
