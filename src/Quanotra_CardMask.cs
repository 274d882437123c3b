/*
 * Holds at most one Cardmove. A click turns that card back and hides the mask, but only if the
 * card allows going back. Disabling the mask drops the held card.
 */
using UnityEngine;

public class Quanotra_CardMask : MonoBehaviour
{
    Cardmove TempCard;

    public bool IsTempCard()
    {
        return (TempCard == null)? false : true;
    }

    public void setTemp(Cardmove card)
    {
        TempCard = card;
    }

    public void Click()
    {
        if (TempCard == null || !TempCard.getisCanBack)
        {
            return;
        }
        TempCard.CardBack();
        this.gameObject.SetActive(false);
        TempCard = null;
    }

    void OnDisable()
    {
        TempCard = null;
    }
}
