/*
 * Shows a clickable red-envelope panel at a random spot on screen, runs a timed countdown of its
 * count, and lets the player claim it. ShowRedMoney hands the id, time and count to showUI, which
 * stores them through SetInfo in a new RedMoneyShowData. Each frame, Update asks that data object
 * for the current count and hides the panel once the sequence ends. The shown id is saved in
 * PlayerPrefs on hide, and showUI skips any id equal to the saved one, so an id is shown at most
 * once, even across restarts. A click either reports a zero count or sends a draw request for the
 * stored id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class OfficialRedMoney : UIBase
{
    /// <summary>
    /// PlayerPrefs key that holds the id of the last envelope hidden.
    /// </summary>
    private const string m_OfficialRedMoneyGetID = "OfficialRedMoneyGetID";
    /// <summary>
    /// Id of the envelope now on screen, set by SetInfo and used by hideUI and by the draw request.
    /// </summary>
    string m_ID = string.Empty;
    string m_HaveGetID = string.Empty;
    /// <summary>
    /// Seconds of counting frames gathered since the animation was last restarted.
    /// </summary>
    float m_intervalTime = 0;
    Animator m_RedMoneyAnim;

    /// <summary>
    /// Default phase lengths in seconds, passed into each new RedMoneyShowData: full count, falling
    /// count, then zero before hiding.
    /// </summary>
    public float m_waitTime = 1.5f;
    public float m_jumpTime = 2.5f;
    public float m_zeroTime = 3.5f;
    RedMoneyShowData m_showData;
    public OfficialRedMoney() : base(Layer.RedMoney)
    { }

    public override void init()
    {
        // Loads the saved id first, so showUI can skip an envelope that was already shown.
        m_HaveGetID = PlayerPrefs.GetString(m_OfficialRedMoneyGetID);
        m_RedMoneyAnim = UIGameObject.GetComponent<Animator>();

        EventTriggerListener.Get(UIGameObject).onClick += GetOfficialRedMoney;
        ButtonEffectSoundListener.SetButtonSound(UIGameObject, EffectSound.UI_Pick, EffectSound.None);
        // Starts hidden; showUI checks activeSelf to refuse a second envelope while one is up.
        UIGameObject.SetActive(false);
    }

    public static void ShowRedMoney(string id, float time, int count)
    {
        UIManager.instance.ShowUI<OfficialRedMoney>(id, time, count);
        // The sound plays on every call, even when showUI declines to show the panel.
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_hongbao_appear, false, 0f, 0.8f);
    }

    public override void showUI(params object[] args)
    {
        // args are id, run time and count; the run time is read but SetInfo does not use it.
        string m_ID = args[0].ToString();
        double m_RunCountTime = System.Convert.ToDouble(args[1]);
        int count = System.Convert.ToInt32(args[2]);

        if (m_HaveGetID != m_ID && !UIGameObject.activeSelf)
        {
            // Random centre keeps the rect inside x -640..640 and y -280..280 of its parent,
            // assuming a centred pivot; e.g. a 200-wide panel gets x in -540..540.
            float vectorx = UnityEngine.Random.Range(-640f + UIGameObject.GetComponent<RectTransform>().sizeDelta.x / 2, 640f - UIGameObject.GetComponent<RectTransform>().sizeDelta.x / 2);
            float vectory = UnityEngine.Random.Range(-280f + UIGameObject.GetComponent<RectTransform>().sizeDelta.y / 2, 280f - UIGameObject.GetComponent<RectTransform>().sizeDelta.y / 2);
            UIGameObject.transform.localPosition = new Vector3(vectorx, vectory);
            SetInfo(m_ID, (float)m_RunCountTime, count);
            base.showUI();
        }
    }

    public override void hideUI()
    {
        base.hideUI();
        PlayerPrefs.SetString(m_OfficialRedMoneyGetID, m_ID);
        m_HaveGetID = m_ID;
    }

    /// <summary>
    /// Returns false only while data exists and more than wait+jump+0.8 seconds have passed; with
    /// no data, or before that point, it returns true.
    /// </summary>
    public bool isZeroAndWaitSomeTime()
    {
        if (m_showData == null)
        {
            return true;
        }
        else
        {
            if (m_showData.ElapsedTime() > m_showData.m_waitTime + m_showData.m_jumpTime + 0.8f)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }

    public override void Update(float dt)
    {
        int count = 0;
        bool hide = false;
        if (m_showData != null)
        {
            // A false return means a pause window, so the text keeps its last value.
            if (m_showData.TryGetCountChange(out count, out hide))
            {
                if (hide)
                {
                    hideUI();
                }
                else
                {
                    GetUIComponent<Text>("Text").text = count.ToString();
                    m_intervalTime += dt;
                    // The animation restarts about once per second of counting frames; frames in
                    // pauses or after hiding add nothing.
                    if (m_intervalTime > 1.0f)
                    {
                        m_intervalTime = 0;
                        m_RedMoneyAnim.Play(0);
                    }
                }
            }
        }

    }

    public void SetInfo(string id, float runCountTime, int count)
    {
        m_ID = id;
        m_showData = new RedMoneyShowData(m_waitTime, m_jumpTime, m_zeroTime, count);
    }

    void GetOfficialRedMoney(GameObject obj)
    {
        // The displayed text decides the zero case, so a click after the count reaches 0 shows a
        // notice instead of sending a request.
        if (GetUIComponent<Text>("Text").text == "0")
        {
            UIManager.instance.GetUI<OfficialRedMoney>().ShowRedMoneyIsZero();
        }
        else
        {
            if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_HOBON_DRAW))
            { 
                InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_HOBON_DRAW);
            }
            else
            {
                MessageHandler.instance.send(MessageTypeID.C_OFFICIALDRAW_REQUEST, new HonboOfficialDrawRequest(m_ID), null, false, ModuleIDType.HONBO);
            }
        }
        // Runs on every path, so each click closes the envelope and records its id.
        hideUI();
    }
    public void ShowRedMoneyIsZero()
    {
        hideUI();
        // Shows string 6001015 from the coin-pool popout, anchored at this panel's transform.
        UIManager.instance.GetUI<MainStageUI>().Coinpool.GetComponent<Coinpool>().moneypopout(StringTable_AMFConfig.instance.GetString(6001015), UIManager.instance.GetUI<OfficialRedMoney>().UIGameObject.transform, false);
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
}

/// <summary>
/// Plans the count's fall over time: it holds at m_count for m_waitTime, drops linearly to 0 over
/// m_jumpTime with a few short pauses, then shows 0 for m_zeroTime before asking to hide.
/// </summary>
public class RedMoneyShowData
{
    public float m_waitTime;
    public float m_jumpTime;
    public float m_zeroTime;

    public int m_count;
    public DateTime m_startTime = DateTime.Now;

    /// <summary>
    /// Length in seconds of each pause in the falling count.
    /// </summary>
    float m_sleepTime = 0.3f;
    List<float> m_sleepKeyTimeList = new List<float>();



    public RedMoneyShowData(float waitTime, float jumpTime, float zeroTime, int count)
    {
        this.m_waitTime = waitTime;
        this.m_jumpTime = jumpTime;
        this.m_zeroTime = zeroTime;
        this.m_count = count;

        // Random.Range with ints excludes the upper bound, so this gives 2 or 3 pauses.
        int sleepCount = UnityEngine.Random.Range(1, 3) + 1;
        m_sleepKeyTimeList = GetRandomList(6, sleepCount, count);

    }

    List<float> GetRandomList(int spacing, int spacingCount, int redMoneyCount, int maxLoopCount = 100)
    {
        List<float> keyTimeList = new List<float>();
        // E.g. jumpTime 2.5 and count 100 give spacingTime 0.15, so pause starts fall in
        // 0.15..2.35.
        float spacingTime = spacing * (m_jumpTime / m_count);
        return GetRandomList(keyTimeList, m_sleepTime, spacingTime, spacingCount, spacingTime, m_jumpTime - spacingTime, maxLoopCount);
    }

    /// <summary>
    /// Recursively draws pause start times until spacingCount are kept; a draw closer than
    /// spacingTime+sleepTime to a kept one is dropped. Every call uses one of maxLoopCount tries,
    /// so fewer times may come back.
    /// </summary>
    List<float> GetRandomList(List<float> list, float sleepTime, float spacingTime, int spacingCount, float minTime, float maxTime, int maxLoopCount)
    {
        maxLoopCount -= 1;
        if (maxLoopCount <= 0)
        {
            return list;
        }


        float keyTime = 0;
        try
        {
            keyTime = UnityEngine.Random.Range(minTime, maxTime);
        }
        catch
        {
        }

        foreach (var val in list)
        {
            if (Mathf.Abs(val - keyTime) < spacingTime + sleepTime)
            {
                return GetRandomList(list, sleepTime, spacingTime, spacingCount, minTime, maxTime, maxLoopCount);
            }
        }
        list.Add(keyTime);

        if (list.Count == spacingCount)
        {
            return list;
        }
        else
        {
            return GetRandomList(list, sleepTime, spacingTime, spacingCount, minTime, maxTime, maxLoopCount);
        }
    }

    /// <summary>
    /// Returns true when count and hide should be applied, and false during a pause. Example: count
    /// 100, wait 1.5, jump 2.5 at 2.75 s gives 100-100*1.25/2.5 = 50.
    /// </summary>
    public bool TryGetCountChange(out int count, out bool hide)
    {
        count = m_count;
        hide = false;
        float elapsedSec = ElapsedTime();
        if (elapsedSec < m_waitTime)
        {
            return true;
        }
        count = 0;
        hide = true;
        if (elapsedSec > m_waitTime + m_jumpTime + m_zeroTime)
        {
            return true;
        }

        // Between the end of the fall and the end of the zero phase it reports count 0 without
        // hiding.
        hide = false;
        if (elapsedSec > m_waitTime + m_jumpTime)
        {
            return true;
        }

        count = (int)(m_count - m_count * (elapsedSec - m_waitTime) / m_jumpTime);

        foreach (var keyTime in m_sleepKeyTimeList)
        {
            // Inside a pause window, false keeps the previous number on screen, so the count seems
            // to stall.
            if (elapsedSec - m_waitTime > keyTime && elapsedSec - m_waitTime < keyTime + m_sleepTime)
            {
                return false;
            }
        }
        return true;


    }

    public float ElapsedTime()
    {
        // Uses wall-clock time from creation, not frame deltas, so the count keeps going even when
        // frames are slow.
        TimeSpan dif = DateTime.Now - m_startTime;
        return (float)dif.TotalSeconds;

    }
}
