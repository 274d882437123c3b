using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One held item in an item list (the item box, the gift screen's backpack and its chosen items):
/// its icon, name, count and refine stars, with a grey cover for an item that is taken out or
/// cannot be used and a lock background. The entry's Button is wired by the list that holds it.
/// </summary>
public class ItemBoxEntry : MonoBehaviour
{
    /// <summary>
    /// The item shown; set before SetEntryInfo.
    /// </summary>
    [System.NonSerialized]
    public SSimpleItem m_SimpleItemData;

    public Image m_Icon;
    public Text m_Name;
    public Text m_Count;
    public ItemCardStar m_ItemCardStar;
    public GameObject m_Disable;
    public GameObject m_LockBG;

    /// <summary>
    /// Shows m_SimpleItemData, with its name when showName (the small slots leave it out). The
    /// count shows only above 1, and the stars only for a slot card, which has refine levels.
    /// </summary>
    public void SetEntryInfo(bool showName)
    {
        ItemData data = ItemBoxController.Instance.GetItem(m_SimpleItemData.getItemId());
        if (data != null)
        {
            m_Icon.sprite = ItemBoxController.Instance.getItemIcon(data.iconId);
        }
        m_Name.text = ItemBoxController.Instance.getItemName(m_SimpleItemData);
        m_Name.gameObject.SetActive(showName);
        SetCount(m_SimpleItemData.getCount(), m_SimpleItemData.getCount() > 1);
        bool refinable = data != null && data.classId == ItemClass.SLOT_CARD;
        if (refinable)
        {
            m_ItemCardStar.SetLv(m_SimpleItemData.getRefineLevel());
        }
        m_ItemCardStar.IsOpenLVstar(refinable);
        SetDisable(false);
        SetLockBG(false);
    }

    public void SetCount(int count, bool show)
    {
        m_Count.text = count.ToString();
        m_Count.gameObject.SetActive(show);
    }

    public void SetDisable(bool disable)
    {
        m_Disable.SetActive(disable);
    }

    public void SetLockBG(bool locked)
    {
        m_LockBG.SetActive(locked);
    }
}
