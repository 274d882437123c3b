using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drama step that shows the whole win of a screen at once: every winning symbol plays its win
/// and, when it breaks, each dragon, wild and jasper symbol of it breaks (with the effects given
/// for them, in the order of the symbols) and then shows the extra sprite.
/// </summary>
public class ShowAllDrama : DramaScript
{
    /// <summary>
    /// The effects for the dragon symbols, one a symbol.
    /// </summary>
    public List<RectTransform> dragonRectTransform = new List<RectTransform>();
    /// <summary>
    /// The effects for the wild and jasper symbols, one a symbol.
    /// </summary>
    public List<RectTransform> breakRectTransform = new List<RectTransform>();
    public List<SymbolBase> LnsnSymbolList = new List<SymbolBase>();
    /// <summary>
    /// The sprite that a broken symbol shows.
    /// </summary>
    public Sprite extraSp;
    public float breakTime = 0.8f;
    public float showTime = 1.5f;

    private bool isBreak;
    private Action onPlaySound;
    private List<RectTransform> shownEffects = new List<RectTransform>();

    /// <summary>
    /// isBreak: whether the dragon, wild and jasper symbols break; onPlaySound plays the sound of
    /// the step.
    /// </summary>
    public ShowAllDrama(DramaController dc, bool isBreak, Action onPlaySound) : base(dc)
    {
        this.isBreak = isBreak;
        this.onPlaySound = onPlaySound;
    }

    public override void Begin()
    {
        controller.StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        if (onPlaySound != null)
        {
            onPlaySound();
        }
        foreach (SymbolBase symbol in LnsnSymbolList)
        {
            symbol.PlayWin();
        }

        if (isBreak)
        {
            List<SymbolBase> broken = new List<SymbolBase>();
            int dragonIndex = 0;
            int breakIndex = 0;
            foreach (SymbolBase symbol in LnsnSymbolList)
            {
                RectTransform effect = null;
                if (symbol.SymbolID == (int)LNSNSymbol.Dragon && dragonIndex < dragonRectTransform.Count)
                {
                    effect = dragonRectTransform[dragonIndex++];
                }
                else if ((symbol.SymbolID == (int)LNSNSymbol.Wild || symbol.SymbolID == (int)LNSNSymbol.Jasper) && breakIndex < breakRectTransform.Count)
                {
                    effect = breakRectTransform[breakIndex++];
                }
                if (effect == null)
                {
                    continue;
                }
                effect.position = symbol.transform.position;
                effect.gameObject.SetActive(true);
                shownEffects.Add(effect);
                broken.Add(symbol);
            }

            yield return new WaitForSeconds(breakTime);
            foreach (SymbolBase symbol in broken)
            {
                symbol.SetSprite(extraSp);
            }
        }

        yield return new WaitForSeconds(showTime);

        Hide();
        End();
    }

    private void Hide()
    {
        foreach (SymbolBase symbol in LnsnSymbolList)
        {
            symbol.StopWin();
        }
        foreach (RectTransform effect in shownEffects)
        {
            effect.gameObject.SetActive(false);
        }
        shownEffects.Clear();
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
