/*
 * Animates a Text component's number from a start value toward an end value, either per frame in
 * Update (StartFlashByUpdate) or in timed steps by coroutine (StartFlash and FlashText). Both
 * paths choose a speed band through FindSectionIndex, which matches how far the value has moved
 * from the start against the GapList bounds and uses the result to index EveryUpdateCoin and
 * NeedMiliSecond, so all three arrays must be filled in parallel. m_StopDirectly is shared by both
 * paths and StopFlash sets it to end early; each run's finish callback is called once with null
 * and then cleared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlashScore : MonoBehaviour {
    public bool IsTimerControl;
    /// <summary>
    /// Band i covers distances from the start between GapList[i] and GapList[i+1]; the first band
    /// containing the distance is used.
    /// </summary>
    public float[] GapList;
	/// <summary>
	/// Per band, the value step: the coroutine adds it once per step, while the Update path divides
	/// it by NeedMiliSecond to get value per millisecond.
	/// </summary>
	public float[] EveryUpdateCoin;
	public float[] NeedMiliSecond;
    public float DelayPlayTime;
    private float m_fPerCoinMiliSecondTimer;
    private Text m_text;
    private VoidDelegate m_EndCallback;
    bool m_StopDirectly;
    private Text m_SynText;

    /// <summary>
    /// True while the Update path is running; IsFlashing reports only this mode, not the coroutine.
    /// </summary>
    private bool m_IsDetectMode;
    private double m_fStart;
    private double m_fEnd;
    public bool IsFlashing
    {
        get { return m_IsDetectMode; }
    }

    private int m_iDemicalNum = 0;
    private VoidDelegate m_vdFlashEndCB;
    private Text m_SynTextByUpdate;
    private double m_CurrentCoin;
    private int m_GapIndex;
    private float m_UpdateCoins;
    private float m_NeedMs;
    private float m_RatioCoins;
    private float m_Gap;
    private string m_DemicalFormat;
    private float m_GapTimer;

    void Start()
    {

    }

    void Update()
    {
        if (m_IsDetectMode)
        {
            FlashTextByUpdate();
        }
    }

    void OnDisable()
    {
        // Disabling stops the Update path without snapping the text to the end or calling the
        // finish callback.
        m_IsDetectMode = false;
        m_StopDirectly = false;
    }
    #region update
    public void StartFlashByUpdate(double fStart, double fEnd, string sFormat = "N0", VoidDelegate onFinish = null, Text SynText = null)
    {
        m_text = GetComponent<Text>();

        m_fStart = fStart;
        m_fEnd = fEnd;
        m_vdFlashEndCB = onFinish;
        m_SynTextByUpdate = SynText;

        m_CurrentCoin = m_fStart;
        // At the start the distance is zero, so this picks the first band whose range includes 0,
        // or the last array index if none does.
        m_GapIndex = FindSectionIndex((float)m_fStart, (float)m_CurrentCoin);
        m_UpdateCoins = EveryUpdateCoin[m_GapIndex];
        m_NeedMs = NeedMiliSecond[m_GapIndex];
        // Example: EveryUpdateCoin 10 and NeedMiliSecond 100 give 0.1 per millisecond, so a 20 ms
        // frame adds 2.
        m_RatioCoins = m_UpdateCoins / m_NeedMs;
        m_RatioCoins = m_fEnd > m_CurrentCoin ? m_RatioCoins : -m_RatioCoins;
        m_StopDirectly = false;
        m_DemicalFormat = sFormat;
        m_IsDetectMode = true;
    }

    /// <summary>
    /// iDemicalNum is the number of decimals shown; a negative count shows a whole number bare and
    /// any other with up to two decimals, the lobby balance's format.
    /// </summary>
    public void StartFlashByUpdate(double fStart, double fEnd, int iDemicalNum, VoidDelegate onFinish = null, Text SynText = null)
    {
        StartFlashByUpdate(fStart, fEnd, iDemicalNum < 0 ? "#,0.##" : "N" + iDemicalNum, onFinish, SynText);
    }

    void FlashTextByUpdate()
    {
        if (m_IsDetectMode)
        {
            // When counting up, each frame advances while the value is below m_fEnd and no stop
            // has been requested.
            if ((m_RatioCoins > 0 ? m_CurrentCoin : -m_CurrentCoin) < m_fEnd && !m_StopDirectly)
            {
                m_CurrentCoin += m_RatioCoins * (Time.deltaTime * 1000);
                m_text.text = m_CurrentCoin.ToString(m_DemicalFormat);

                // Reaching the end snaps the text to m_fEnd and sets m_StopDirectly, so the next
                // frame takes the finish branch below.
                if ((m_RatioCoins > 0 ? m_CurrentCoin : -m_CurrentCoin) >= m_fEnd)
                {
                    m_text.text = m_fEnd.ToString(m_DemicalFormat);
                    m_StopDirectly = true;
                }

                // The band, and so the speed, is reselected every frame from the new distance,
                // letting the count change pace as it moves away from the start.
                m_GapIndex = FindSectionIndex((float)m_fStart, (float)m_CurrentCoin);
                m_UpdateCoins = EveryUpdateCoin[m_GapIndex];
                m_NeedMs = NeedMiliSecond[m_GapIndex];
                m_RatioCoins = m_UpdateCoins / m_NeedMs;
                m_RatioCoins = m_fEnd > m_CurrentCoin ? m_RatioCoins : -m_RatioCoins;
            }
            else
            {
                m_IsDetectMode = false;
                m_text.text = m_fEnd.ToString(m_DemicalFormat);
                if (m_vdFlashEndCB != null)
                {
                    // The callback is cleared after its one call so a later finish without a new
                    // start does not repeat it.
                    m_vdFlashEndCB(null);
                    m_vdFlashEndCB = null;
                }
            }
        }
    }

    #endregion

    #region timer compute
    public void StartFlash(float fStart, float fEnd, string sDemicalNum = "N0", VoidDelegate onFinish = null, Text SynText = null)
    {
        StartCoroutine(FlashText(fStart, fEnd, sDemicalNum));
        m_EndCallback = onFinish;
        m_SynText = SynText;
    }

    public void StartFlash(float fStart, float fEnd, int iDemicalNum = 0, VoidDelegate onFinish = null, Text SynText = null)
    {
        var s = "N" + iDemicalNum;
        StartCoroutine(FlashText(fStart, fEnd, s));
        m_EndCallback = onFinish;
        m_SynText = SynText;
    }

    /// <summary>
    /// 数字跳转
    /// </summary>
    /// <param name="fStartScore">原来的score</param>
    /// <param name="fEndScore">目标score</param>
    /// <param name="sDemicalNum">数字格式</param>
    public IEnumerator FlashText(float fStartScore, float fEndScore, string sDemicalNum)
    {
        m_text = GetComponent<Text>();
        float fCurrentScore = fStartScore;

        int index = FindSectionIndex(fStartScore, fCurrentScore);
        float fUpdateCoin = EveryUpdateCoin[index];
        float fNeedMs = NeedMiliSecond[index];
        float fGap = fEndScore > fCurrentScore ? fUpdateCoin : -fUpdateCoin;
        m_StopDirectly = false;
        while ((fGap > 0 ? fCurrentScore : -fCurrentScore) < fEndScore && !m_StopDirectly)
        {
            index = FindSectionIndex(fStartScore, fCurrentScore);
            fUpdateCoin = EveryUpdateCoin[index];
            // Converts milliseconds to the seconds WaitForSeconds expects; 100 ms waits 0.1 s, so
            // a step of 10 gives 100 per second.
            fNeedMs = NeedMiliSecond[index]/1000.0f;
            fGap = fEndScore > fCurrentScore ? fUpdateCoin : -fUpdateCoin;

            // The text shows the value before this step's increment, so the first displayed value
            // is fStartScore.
            m_text.text = fCurrentScore.ToString(sDemicalNum);
            if (m_SynText != null)
            {
                m_SynText.text = m_text.text;
            }

            fCurrentScore += fGap;

            yield return new WaitForSeconds(fNeedMs);
        }
        m_text.text = fEndScore.ToString(sDemicalNum);
        if (m_SynText != null)
        {
            m_SynText.text = m_text.text;
        }

        // After showing the final value the coroutine waits three more seconds before calling the
        // finish callback.
        yield return new WaitForSeconds(3);

        if (m_EndCallback != null)
        {
            m_EndCallback(null);
            m_EndCallback = null;
        }
    }

    public void StopFlash()
    {
        // The Update path sees this on its next frame, snaps to the end and finishes; the
        // coroutine leaves its loop and shows the end value.
        m_StopDirectly = true;
    }


    private int FindSectionIndex(float fStartScore, float fCurrentScore)
    {
        var fTemp = fCurrentScore - fStartScore;
        fTemp = fTemp >= 0 ? fTemp : -fTemp;
        // Ranges are closed, so a distance equal to a shared bound picks the lower band. Example:
        // GapList {0, 100, 1000} gives 0 for 50, 0 for 100 and 1 for 500.
        for (int i = 0; i + 1 < GapList.Length; i++)
        {
            if (GapList[i] <= fTemp && fTemp <= GapList[i + 1])
            {
                return i;
            }
        }
        // Distances outside every band fall back to the last EveryUpdateCoin index, or 0 when that
        // array is empty.
        return EveryUpdateCoin.Length - 1 >= 0 ? EveryUpdateCoin.Length - 1 : 0;
    }

    public void SetDemicalNum(int iDemicalNum)
    {
        // Builds a custom format such as "0.000" for 3 decimals, or "0" for zero or negative
        // counts.
        string demicalPart = "0";
        if (iDemicalNum > 0)
        {
            demicalPart += ".";
            for (int i = 0; i < iDemicalNum; i++)
            {
                demicalPart += "0";
            }
        }
        m_text = GetComponent<Text>();
        float fTempValue = 0;
        // If the text does not parse, fTempValue stays 0 and the text becomes zero in the new
        // format.
        float.TryParse(m_text.text, out fTempValue);
        m_text.text = fTempValue.ToString(demicalPart);
    }

    #endregion
}
