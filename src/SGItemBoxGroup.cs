using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The backpack of the gift screen: the tradable items that may be given, each with the count not
/// yet chosen. A click moves one count of an item to the chosen items (SGSelectItemGroup), which
/// give it back through AddAItemToBackpack. An item whose whole count is chosen shows greyed.
/// </summary>
public class SGItemBoxGroup : MonoBehaviour
{
    [SerializeField]
    SGSelectItemGroup m_SelectItemGroup;
    [SerializeField]
    ScrollRect m_ScrollRect;
    const string m_sItemEntry = "ItemEntry";

    /// <summary>
    /// The items in the backpack, copies whose counts drop as they are chosen; SGSendGroup fills it.
    /// </summary>
    public List<SSimpleItem> DicItemInBackpack = new List<SSimpleItem>();

    /// <summary>
    /// Makes one entry per backpack item, replacing the old entries.
    /// </summary>
    public void InitScroll()
    {
        CommonFunc.DestoryAllChild(m_ScrollRect.content);
        GameObject prefab = ResourceCenter.instance.getResource(m_sItemEntry, ".prefab", "Prefabs/UI/") as GameObject;
        foreach (SSimpleItem item in DicItemInBackpack)
        {
            GameObject entryObj = Instantiate(prefab);
            entryObj.name = item.getSn();
            entryObj.transform.SetParent(m_ScrollRect.content, false);
            entryObj.transform.localScale = Vector3.one;

            ItemBoxEntry entry = entryObj.GetComponent<ItemBoxEntry>();
            entry.m_SimpleItemData = item;
            entry.SetEntryInfo(true);
            entryObj.GetComponent<ScrollRectDragChild>().DragChildSet(m_ScrollRect);

            SSimpleItem clicked = item;
            Button button = entryObj.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate () { ClickItem(clicked); });
        }
        m_ScrollRect.content.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Shows each entry's count left; an entry at 0 is greyed.
    /// </summary>
    public void UpdateItem()
    {
        foreach (ItemBoxEntry entry in m_ScrollRect.content.GetComponentsInChildren<ItemBoxEntry>())
        {
            int count = entry.m_SimpleItemData.getCount();
            entry.SetCount(count, count != 1);
            entry.SetDisable(count <= 0);
        }
    }

    /// <summary>
    /// One count of a chosen item comes back, found by its serial number.
    /// </summary>
    public void AddAItemToBackpack(SSimpleItem itemData)
    {
        foreach (SSimpleItem item in DicItemInBackpack)
        {
            if (item.getSn() == itemData.getSn())
            {
                item.setCount(item.getCount() + 1);
                break;
            }
        }
        UpdateItem();
    }

    /// <summary>
    /// The chosen items refuse a sixth kind; only a count that they took leaves the backpack.
    /// </summary>
    void ClickItem(SSimpleItem item)
    {
        if (item.getCount() <= 0)
        {
            return;
        }
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Choose, false, 0f, 0.8f);
        int before = ChosenCount(item.getSn());
        m_SelectItemGroup.AddAItemToSelectList(item);
        if (ChosenCount(item.getSn()) > before)
        {
            item.setCount(item.getCount() - 1);
            UpdateItem();
        }
    }

    int ChosenCount(string sn)
    {
        int count = 0;
        foreach (SSimpleItem chosen in m_SelectItemGroup.DicSelectItem)
        {
            if (chosen.getSn() == sn)
            {
                count += chosen.getCount();
            }
        }
        return count;
    }
}
