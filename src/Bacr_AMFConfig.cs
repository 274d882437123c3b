using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The baccarat card table (StreamingAssets/BacrPokerBin): for each card index its rank (iconType,
/// A = 1 to K = 13), its suit as the texture name's first part (text), and its baccarat value
/// (A = 1, 2 to 9 as shown, 10 and the faces 0).
/// </summary>
public class Bacr_AMFConfig : AMFConfigLoader
{
    private static Bacr_AMFConfig m_instance = null;
    private Dictionary<int, BacrCardInfor> dicCard = new Dictionary<int, BacrCardInfor>();

    private Bacr_AMFConfig()
    {
        LoadData();
    }

    public static Bacr_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Bacr_AMFConfig();
            }
            return m_instance;
        }
    }

    private void LoadData()
    {
        LoadFromPath("BacrPokerBin.bin");
        foreach (DictionaryEntry entry in (Hashtable)amfConfigData["cardMap"])
        {
            Hashtable card = (Hashtable)entry.Value;
            BacrCardInfor infor = new BacrCardInfor();
            infor.index = Convert.ToInt32(entry.Key);
            infor.iconType = Convert.ToInt32(card["iconType"]);
            infor.text = card["text"].ToString();
            infor.value = Convert.ToInt32(card["value"]);
            dicCard.Add(infor.index, infor);
        }
    }

    /// <summary>
    /// The card of an index, or null when the table has none.
    /// </summary>
    public BacrCardInfor GetCardInfor(int index)
    {
        BacrCardInfor infor = null;
        dicCard.TryGetValue(index, out infor);
        return infor;
    }

    /// <summary>
    /// The sum of the cards' values; the hand's point is this sum % 10.
    /// </summary>
    public int GetCardsValue(List<BacrCard> cards)
    {
        int sum = 0;
        foreach (BacrCard card in cards)
        {
            sum += GetCardInfor(card.index).value;
        }
        return sum;
    }
}
