/*
 * Plays the scatter highlight over one symbol cell. It first moves itself onto the chosen effect's
 * position. It then runs either a timed bonus presentation with a mask and a staged effect, or a
 * quick grow-and-fade flash.
 */
using UnityEngine;
using DG.Tweening;


public class Warship_Scatter : MonoBehaviour
{
    public GameObject m_Parent;
    public GameObject Mask;
    public Warship_symbolEffect[] SymbolEffects;

    public void setScatterIndex(int index , bool isBonus = false , int farmIndex = 0 , float Scattertime = 4)
    {
        // Killing running tweens and restoring scale lets a new call start from a known state,
        // even if an earlier call is still animating.
        gameObject.transform.DOKill();
        gameObject.transform.localScale = Vector3.one;
        SymbolEffects[index].gameObject.transform.SetParent(m_Parent.transform);
        gameObject.transform.localPosition = SymbolEffects[index].gameObject.transform.localPosition;
        gameObject.SetActive(true);
        if (isBonus)
        {
            Mask.SetActive(true);
            gameObject.transform.DOFadeIn(0);
            SymbolEffects[index].gameObject.transform.SetParent(gameObject.transform);
            SymbolEffects[index].gameObject.transform.SetAsFirstSibling();
            SymbolEffects[index].setEffectStage(farmIndex);
            // Scaling to 1 when scale is already 1 changes nothing visible, so the tween serves as
            // a Scattertime-second timer. When it ends, the effect returns under m_Parent hidden
            // and the mask is turned off.
            gameObject.transform.DOScale(new Vector3(1, 1, 1), Scattertime).OnComplete(() => { SymbolEffects[index].gameObject.transform.SetParent(m_Parent.transform); SymbolEffects[index].gameObject.SetActive(false); Mask.SetActive(false); });
        }
        else
        {
            gameObject.transform.DOFadeIn(0);
            gameObject.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f).OnComplete(() => { gameObject.SetActive(false); });
            gameObject.transform.DOFadeOut(0.7f);
        }
    }


}
