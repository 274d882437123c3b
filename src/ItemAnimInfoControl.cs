using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item card's info on ItemAnimUI: the icon, name and description of the item got. A gold
/// coin or level-up card (class 5 or 8) shows its amount in its name and description, any other
/// item its count. Shown, it waits for the player to close it.
/// </summary>
public class ItemAnimInfoControl : MonoBehaviour
{
    public Image m_Icon;
    public Text m_Name;
    public Text m_Info;
    public GameObject m_CloseBtn;

    private Action m_OnClose;

    public void setInfo(ItemData itemData, int itemValue)
    {
        m_Icon.sprite = ItemBoxController.Instance.getItemIcon(itemData.iconId);
        if (itemData.classId == ItemClass.GOLD_COIN || itemData.classId == ItemClass.LEVEL_UP_CARD)
        {
            string value = itemValue.ToString("N0");
            m_Name.text = string.Format(itemData.name, value);
            m_Info.text = string.Format(itemData.functionDesc, value);
        }
        else
        {
            m_Name.text = itemValue > 1 ? itemData.name + "X" + itemValue : itemData.name;
            m_Info.text = itemData.functionDesc;
        }
    }

    /// <summary>
    /// Shows or hides the info; onClose runs once when the player closes it.
    /// </summary>
    public void activeInfo(bool active, Action onClose)
    {
        m_OnClose = onClose;
        EventTriggerListener.Get(m_CloseBtn).onClick = ClickClose;
        gameObject.SetActive(active);
    }

    private void ClickClose(GameObject obj)
    {
        Action onClose = m_OnClose;
        m_OnClose = null;
        if (onClose != null)
        {
            onClose();
        }
    }
}
