using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drama step that shows one winning way: its symbols play their win, the wild and jasper
/// symbols of the way break, and the way's money shows over the way, for showTime.
/// </summary>
public class WayDramaScript : DramaScript
{
    public int WayScore;
    public RectTransform WayScore_RectTransform;
    public Text WayScoreText;
    public List<SymbolBase> LnsnSymbolList = new List<SymbolBase>();
    /// <summary>
    /// The break effects for the way's wild symbols, one a symbol; null when it has none.
    /// </summary>
    public List<RectTransform> wildBreakRectTransform;
    /// <summary>
    /// The break effects for the way's jasper symbols, one a symbol; null when it has none.
    /// </summary>
    public List<RectTransform> jasperBreakRectTransform;
    public float showTime = 1.5f;

    private List<RectTransform> shownBreaks = new List<RectTransform>();

    public WayDramaScript(DramaController dc) : base(dc)
    {
    }

    public override void Begin()
    {
        controller.StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Win, false, 0, 0.8f);
        foreach (SymbolBase symbol in LnsnSymbolList)
        {
            symbol.PlayWin();
        }
        PlaceBreaks(LNSNSymbol.Wild, wildBreakRectTransform);
        PlaceBreaks(LNSNSymbol.Jasper, jasperBreakRectTransform);

        WayScoreText.text = WayScore.ToString();
        if (LnsnSymbolList.Count > 0)
        {
            WayScore_RectTransform.position = LnsnSymbolList[LnsnSymbolList.Count / 2].transform.position;
        }
        WayScore_RectTransform.gameObject.SetActive(true);

        yield return new WaitForSeconds(showTime);

        Hide();
        End();
    }

    /// <summary>
    /// Puts the next effect of breaks on each of the way's symbols of kind.
    /// </summary>
    private void PlaceBreaks(LNSNSymbol kind, List<RectTransform> breaks)
    {
        if (breaks == null)
        {
            return;
        }
        int next = 0;
        foreach (SymbolBase symbol in LnsnSymbolList)
        {
            if (symbol.SymbolID != (int)kind || next >= breaks.Count)
            {
                continue;
            }
            breaks[next].position = symbol.transform.position;
            breaks[next].gameObject.SetActive(true);
            shownBreaks.Add(breaks[next]);
            next++;
        }
    }

    private void Hide()
    {
        foreach (SymbolBase symbol in LnsnSymbolList)
        {
            symbol.StopWin();
        }
        foreach (RectTransform effect in shownBreaks)
        {
            effect.gameObject.SetActive(false);
        }
        shownBreaks.Clear();
        WayScore_RectTransform.gameObject.SetActive(false);
    }

    public override void Update()
    {
    }

    public override void ResetSelf(bool need)
    {
        if (need)
        {
            Hide();
        }
    }
}
