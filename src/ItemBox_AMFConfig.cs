/*
 * Builds a lookup of item definitions from the ItemBoxBin.bin config, keyed by item id. The
 * singleton's first access runs LoadData once. LoadData reads the itemMap table, turns each
 * complete entry into an ItemBasic and wraps it in a subclass chosen by classId. GetItem and
 * GetItemID then answer queries against that dictionary.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ItemBox_AMFConfig : AMFConfigLoader
{
    private static ItemBox_AMFConfig m_instance = null;
    private Dictionary<string, ItemBasic> dicItemBox = new Dictionary<string, ItemBasic>(); 

    /// <summary>
    /// The constructor is private, so instances come only from the instance property.
    /// </summary>
    private ItemBox_AMFConfig()
    {
        LoadData();        
    }

    public static ItemBox_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ItemBox_AMFConfig();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData()
    {
        LoadFromPath("ItemBoxBin.bin");
        if (amfConfigData.Contains("itemMap"))
        {
            AMF.AMFObject itemMapObj = (AMF.AMFObject)amfConfigData["itemMap"];

            // Each key of itemMap becomes the item id.
            foreach (System.Collections.DictionaryEntry obj in (Hashtable)itemMapObj)
            {
                string itemBoxId = obj.Key.ToString();
                AMF.AMFObject itemInfoObj = (AMF.AMFObject)obj.Value;

                // An entry missing any of these nine fields is skipped and never stored.
                if (itemInfoObj.Contains("classId") && itemInfoObj.Contains("iconId")
                    && itemInfoObj.Contains("name") && itemInfoObj.Contains("needTarget")
                    && itemInfoObj.Contains("type") && itemInfoObj.Contains("functionDesc")
                    && itemInfoObj.Contains("stackable") && itemInfoObj.Contains("refineExpireTime") && itemInfoObj.Contains("refineCrystalCostList")
                    )
                {
                    // Convert.ToBoolean on a string accepts only true or false, ignoring case, and
                    // Convert.ToInt32 needs a numeric string. Any other text throws
                    // FormatException and stops the load.
                    ItemBasic item = new ItemBasic(itemBoxId, itemInfoObj["iconId"].ToString(), itemInfoObj["name"].ToString(), Convert.ToBoolean(itemInfoObj["needTarget"].ToString()), Convert.ToInt32(itemInfoObj["type"].ToString()), Convert.ToInt32(itemInfoObj["classId"].ToString()), itemInfoObj["functionDesc"].ToString(), Convert.ToBoolean(itemInfoObj["stackable"].ToString()), Convert.ToInt32(itemInfoObj["refineExpireTime"].ToString()), itemInfoObj["refineCrystalCostList"] as object[]);

                    // Only four class ids are stored, and any other classId leaves the entry out
                    // of the dictionary.
                    switch (Convert.ToInt32(itemInfoObj["classId"].ToString()))//Item類型切換
                    {
                        case ItemClass.ANIMATION_CARD://Item動畫卡
                            // Animation cards also need animationId and silent cards need
                            // durationSec, and without it the entry is dropped.
                            if (itemInfoObj.Contains("animationId"))
                            {
                                ItemAnimationCard ac_item = new ItemAnimationCard(item);
                                ac_item.setAnimationId(itemInfoObj["animationId"].ToString());
                                dicItemBox.Add(itemBoxId, ac_item);
                            }
                            break;
                        case ItemClass.SILENT_CARD://Item靜音卡
                            if (itemInfoObj.Contains("durationSec"))
                            {
                                ItemSilentCard sc_item = new ItemSilentCard(item);
                                sc_item.setDurationSec(Convert.ToInt32(itemInfoObj["durationSec"].ToString()));
                                dicItemBox.Add(itemBoxId, sc_item);
                            }
                            break;
                        case ItemClass.CHANNEL_BROADCAST_CARD://Item頻道廣播卡
                            ItemChannelBroadcastCard cbc_item = new ItemChannelBroadcastCard(item);
                            dicItemBox.Add(itemBoxId, cbc_item);
                            break;
                        case ItemClass.BONUS_PACK://Item禮盒
                            ItemBonusPack bp_item = new ItemBonusPack(item);
                            dicItemBox.Add(itemBoxId, bp_item);
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 依道具ID判斷取得道具
    /// </summary>
    /// <param name="ItemID"></param>
    /// <returns></returns>
    public ItemBasic GetItem(string ItemID)
    {
        // Returns null for unknown ids rather than throwing.
        if (dicItemBox.ContainsKey(ItemID))
            return dicItemBox[ItemID];
        return null;
    }

    public string GetItemID(string sItemName)
    {
        // Scans linearly by display name and returns the first match in dictionary enumeration
        // order, or an empty string when none match.
        foreach (KeyValuePair<string, ItemBasic> item in dicItemBox)
        {
            ItemBasic pairItem = item.Value;
            if (pairItem.getName() == sItemName)
                return pairItem.getItemId();
        }

        return string.Empty;
    }
}
