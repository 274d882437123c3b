using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item catalogue and the item state that the games share. The catalogue is the item table
/// (ItemBoxBin.bin, its "itemMap"), each entry filled into an ItemData by member name and keyed by
/// item id. Besides it keeps the game card that waits for the next spin (with its cancel button on
/// ItemAnimUI) and the buff of the seat that the player sits at.
/// </summary>
public class ItemBoxController : AMFConfigLoader
{
    private static ItemBoxController m_instance = null;

    private readonly Dictionary<string, ItemData> m_Items = new Dictionary<string, ItemData>();

    /// <summary>
    /// The game card that the next spin uses, or null.
    /// </summary>
    private SSimpleItem m_GameCard;

    /// <summary>
    /// The buff card in effect at the current seat.
    /// </summary>
    public BuffCardType now_BuffType = BuffCardType.none;

    private ItemBoxController()
    {
        LoadData();
    }

    public static ItemBoxController Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ItemBoxController();
            }
            return m_instance;
        }
    }

    private void LoadData()
    {
        LoadFromPath("ItemBoxBin.bin");
        if (!amfConfigData.Contains("itemMap"))
        {
            return;
        }
        foreach (DictionaryEntry entry in (AMF.AMFObject)amfConfigData["itemMap"])
        {
            ItemData item = AMFunction.AMFTrans(entry.Value, new ItemData());
            item.itemId = entry.Key.ToString();
            m_Items[item.itemId] = item;
        }
    }

    /// <summary>
    /// The catalogue entry of an item id, or null for an id that the table does not hold.
    /// </summary>
    public ItemData GetItem(string itemId)
    {
        ItemData item;
        if (itemId != null && m_Items.TryGetValue(itemId, out item))
        {
            return item;
        }
        return null;
    }

    public Sprite getItemIcon(string iconId)
    {
        return Resources.Load<Sprite>("Texture/ItemIcon/" + iconId);
    }

    /// <summary>
    /// The name that a held item shows. A gold coin or level-up card (class 5 or 8) names its
    /// amount, its first dynamic value: a name "{0} gold" with 1000 gives "1,000 gold". An id that
    /// the table does not hold shows as it is.
    /// </summary>
    public string getItemName(SSimpleItem item)
    {
        ItemData data = GetItem(item.getItemId());
        if (data == null)
        {
            return item.getItemId();
        }
        if (data.classId == ItemClass.GOLD_COIN || data.classId == ItemClass.LEVEL_UP_CARD)
        {
            return FormatWithValue(data.name, item);
        }
        return data.name;
    }

    /// <summary>
    /// A treasure box's name; a box that carries a value names it as a gold coin card does.
    /// </summary>
    public string getTREASURE_Name(SSimpleItem item, ItemData itemBasic)
    {
        return FormatWithValue(itemBasic.name, item);
    }

    /// <summary>
    /// One line of a box's contents: "Lv{level} {name} x{count}" for a slot card, which has refine
    /// levels, "{name} x{count}" for any other item.
    /// </summary>
    public string additemString(SSimpleItem item)
    {
        ItemData data = GetItem(item.getItemId());
        string name = getItemName(item);
        if (data != null && data.classId == ItemClass.SLOT_CARD)
        {
            return string.Format(StringTable_AMFConfig.instance.GetString(6003104), item.getRefineLevel(), name, item.getCount()) + "\n";
        }
        return string.Format(StringTable_AMFConfig.instance.GetString(6003105), name, item.getCount()) + "\n";
    }

    private static string FormatWithValue(string name, SSimpleItem item)
    {
        if (item.getDynamicValues() == null || item.getDynamicValues().Count == 0)
        {
            return name;
        }
        return string.Format(name, Convert.ToInt32(item.getDynamicValues()[0]).ToString("N0"));
    }

    /// <summary>
    /// Whether the player holds at least one of the item: by the item counts of the player's data,
    /// else among the held items, including those not yet sorted into the item box.
    /// </summary>
    public bool IsItemCadrCanUse(string itemId)
    {
        UserData userData = User.instance.userData;
        int count;
        if (userData.ItemList.TryGetValue(itemId, out count) && count > 0)
        {
            return true;
        }
        foreach (SSimpleItem item in userData.SortItemDic.Values)
        {
            if (item.getItemId() == itemId && item.getCount() > 0)
            {
                return true;
            }
        }
        foreach (SSimpleItem item in userData.UnSortItemList)
        {
            if (item.getItemId() == itemId && item.getCount() > 0)
            {
                return true;
            }
        }
        return false;
    }

    #region Game card

    /// <summary>
    /// Whether a game card waits for the next spin, which then carries its serial number.
    /// </summary>
    public bool IsUseGameCard
    {
        get { return m_GameCard != null; }
    }

    public string GetGameCardSn
    {
        get { return m_GameCard == null ? string.Empty : m_GameCard.getSn(); }
    }

    /// <summary>
    /// Sets the card for the next spin and shows its cancel button.
    /// </summary>
    public void UseGameCard(SSimpleItem item)
    {
        m_GameCard = item;
        UIManager.instance.GetUI<ItemAnimUI>().OpenCancelGameCardBtn(item);
    }

    /// <summary>
    /// Ends the wait for the spin: isUsed when a spin took the card, which then leaves the
    /// player's items; otherwise the card was cancelled and stays.
    /// </summary>
    public void CloseCancelGameCardBtn(bool isUsed)
    {
        SSimpleItem card = m_GameCard;
        m_GameCard = null;
        UIManager.instance.GetUI<ItemAnimUI>().CloseCancelGameCardBtn();
        if (isUsed && card != null)
        {
            TakeOne(card);
        }
    }

    /// <summary>
    /// One of the item is gone: its count goes down in the player's data and in the held items,
    /// and a held item at 0 leaves them.
    /// </summary>
    public void TakeOne(SSimpleItem item)
    {
        UserData userData = User.instance.userData;
        int count;
        if (userData.ItemList.TryGetValue(item.getItemId(), out count) && count > 0)
        {
            userData.ItemList[item.getItemId()] = count - 1;
        }

        SSimpleItem held;
        if (userData.SortItemDic.TryGetValue(item.getSn(), out held))
        {
            held.setCount(held.getCount() - 1);
            if (held.getCount() <= 0)
            {
                userData.SortItemDic.Remove(item.getSn());
            }
        }
    }

    #endregion

    #region Buff card

    /// <summary>
    /// The buff of the seat just taken: the item id that the seat's answer names, when it is a
    /// buff card; any other id, or none, means no buff.
    /// </summary>
    public void SetNowBuffType(string useItemId)
    {
        BuffCardType type;
        if (!string.IsNullOrEmpty(useItemId) && Enum.TryParse(useItemId, out type) && Enum.IsDefined(typeof(BuffCardType), type))
        {
            now_BuffType = type;
        }
        else
        {
            now_BuffType = BuffCardType.none;
        }
    }

    /// <summary>
    /// The high bet key's buff lasts while the player sits at the seat; leaving ends it.
    /// </summary>
    public void HideHighKeyEffect()
    {
        now_BuffType = BuffCardType.none;
    }

    #endregion
}
