using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The seat list's legend of gain rates: one label per gain rate id, the same id that picks a
/// machine's light on the list, showing that rate. Rates that the pages in view do not offer are
/// hidden.
/// </summary>
public class SeatListGainRate : MonoBehaviour
{
    public Text[] rateTexts;

    /// <summary>
    /// Shows the rates of the pages that begin at page; null or empty hides every label.
    /// </summary>
    public void SetData(List<SGainRateData> gainRateData, int page)
    {
        for (int i = 0; i < rateTexts.Length; i++)
        {
            rateTexts[i].gameObject.SetActive(false);
        }

        if (gainRateData == null)
            return;

        foreach (SGainRateData data in gainRateData)
        {
            int id = data.getGainRateID();
            if (id < 0 || id >= rateTexts.Length)
                continue;
            rateTexts[id].text = "x" + data.getRate();
            rateTexts[id].gameObject.SetActive(true);
        }
    }
}
