/*
 * Fills the numbered item panels for a set of cards and briefly enables a camera after each
 * change. Each card's panel is found from the digits in its GameObject name. The drawn card gets
 * the first draw result, and the other cards take the remaining results in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Sw8Share;

public class Quanotra_TextureController : MonoBehaviour 
{
    public Quanotra_itemInfo[] itemInfos;

    public Camera m_camera;

    private IEnumerator iEnumerator;

    /// <summary>設定抽到的資料</summary>
    public void setItemInfo(Cardmove drawCard, List<GameObject> allCard, List<QuanotraDrawResult> drawItems, List<QuanotraDrawResult> restOfItems)
    {
        int num = 0;

        for (int i = 0; i < allCard.Count; i++)
        {
            // When drawCard or drawItems is null, every card reads from restOfItems, which then
            // needs one entry per card.
            if (drawCard != null && drawItems != null && drawCard.gameObject == allCard[i])
            {
                itemInfos[getNum(allCard[i])].setItemInfo(drawItems[0]);
            }
            else
            {
                itemInfos[getNum(allCard[i])].setItemInfo(restOfItems[num]);
                num++;
            }
        }

        m_camera.enabled = true;

        InvokeAction.InvokeCoroutine(this, () =>
        {
            m_camera.enabled = false;
        }, 0.1f);
    }

    /// <summary>
    /// Stops the pending disable from an earlier OpenCamera call, so the new 0.1-second window is
    /// not cut short.
    /// </summary>
    public void OpenCamera()
    {
        if (iEnumerator != null)
            StopCoroutine(iEnumerator);

        m_camera.enabled = true;

        iEnumerator = InvokeAction.InvokeCoroutine(this, () => 
        {
            m_camera.enabled = false;
        }, 0.1f);
    }

    /// <summary>
    /// All digits in the name are joined, so Card12 gives 12 and A1B2 also gives 12; a name with no
    /// digits makes int.Parse fail.
    /// </summary>
    private int getNum(GameObject obj)
    {
        string num = Regex.Replace(obj.gameObject.name, "[^0-9]", "");
        return int.Parse(num);
    }
}
