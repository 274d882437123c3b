/*
 * Shows a level as five star images: for Lv 3, stars 0 to 2 get the filled sprite at index 1 and
 * stars 3 and 4 get sprite 0; the last method toggles a separate star group.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCardStar : MonoBehaviour {

    public Sprite[] starsprit;
    public Image[] stars;
    public GameObject LVstar;

    public void SetLv(int Lv)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i < Lv)
                stars[i].sprite = starsprit[1];
            else
                stars[i].sprite = starsprit[0];
        }
    }

    public void IsOpenLVstar(bool isOpen)
    {
        LVstar.SetActive(isOpen);
    }
}
