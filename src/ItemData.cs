/*
 * Plain data holders for item definitions and item lists: each class has a parameterless
 * constructor and public get/set properties, so an instance can be created empty and filled in
 * field by field.
 */
using System.Collections.Generic;

public class ItemData
{
    public ItemData() { }

    public string itemId { get; set; }
    public string iconId { get; set; }
    public string name { get; set; }
    public int needTarget { get; set; }
    public int type { get; set; }
    public int classId { get; set; }
    public string functionDesc { get; set; }
    public int stackable { get; set; }
    public int[] refineCrystalCostList { get; set; }
    public int[] refineLevelBetCount { get; set; }
    public string useGame { get; set; }
    public string[] notUseGames { get; set; }
    public string gameCardType { get; set; }
    /// <summary>
    /// ItemAnimUI parses this into an ItemAnimType; when it is null or empty, no animation is
    /// played.
    /// </summary>
    public string animationId { get; set; }       //播放id
    public int useLevel { get; set; }       //使用等級
    public int useVipLevel { get; set; }       //使用Vip等級
    public int treasureBoxType { get; set; }       //寶箱類型
    public int extraGetVipLevel { get; set; }       //額外獲取Vip等級
    public List<SSimpleItem> fixItemListClient { get; set; }
    public List<SSimpleItem> vipExtraGetItemListClient { get; set; }
    public int canTrade { get; set; }
}

/// <summary>
/// ItemList keeps two string arrays, items and itemIds, together with a file name, a time zone and
/// an edit time stored as a long.
/// </summary>
public class ItemList
{
    public ItemList() { }
    public string file { get; set; }

    public string timeZone { get; set; }

    public string[] items { get; set; }

    public long editTime { get; set; }

    public string[] itemIds { get; set; }
}
