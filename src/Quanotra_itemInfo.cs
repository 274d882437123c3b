/*
 * Fills one card panel (title, description, icon and refine stars) from a single draw result. The
 * description depends on the item class: value-formatted text, a list of contained items, or the
 * name and functionDesc from ItemData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sw8Share;
using SDM;

public class Quanotra_itemInfo : MonoBehaviour 
{
    public Text m_Title;
    public Text m_Info;
    public Image m_Icon;
    public ItemCardStar m_ItemCardStar;

    public Sprite ThankYou;
    //---------------------------

    private ItemBoxController m_ItemBoxController;

    public void setItemInfo(QuanotraDrawResult result)
    {
        if (m_ItemBoxController == null)
            m_ItemBoxController = ItemBoxController.Instance;

        SSimpleItem item = result.getItem();
        // An empty draw shows text 6010017 in both fields, with the ThankYou sprite and no stars.
        if (item == null)
        {
            m_Title.text = StringTable_AMFConfig.instance.GetString(6010017);
            m_Info.text = StringTable_AMFConfig.instance.GetString(6010017);
            m_Icon.sprite = ThankYou;
            m_ItemCardStar.IsOpenLVstar(false);
            return;
        }

        ItemData itemBasic = m_ItemBoxController.GetItem(item.getItemId());

        // An unknown id logs an error and returns without touching the panel, so the panel keeps
        // whatever it showed before.
        if (itemBasic == null)
        {
            Debuger.LogError("QUANOTRA setItemInfo itemBasic is null");
            return;
        }

        Sprite itemICON = ItemBoxController.Instance.getItemIcon(itemBasic.iconId);
        m_Icon.sprite = itemICON;
        string title = string.Empty;
        string ItemDetail = string.Empty;
        string Info = string.Empty;

        switch (itemBasic.classId)
        {
            // Classes 5 and 8 fill the name and functionDesc templates with the first dynamic
            // value as a whole number with group separators.
            case 5:
            case 8:
                ItemDetail = Convert.ToInt32(item.getDynamicValues()[0]).ToString("N0");
                title = string.Format(itemBasic.name, ItemDetail);
                Info = string.Format(itemBasic.functionDesc, ItemDetail);

                break;
            // Class 10 leaves the title empty and lists each contained item from the dynamic
            // values, which are read as SSimpleItems. Contained class 6 items use template 6003104
            // with the refine level; others use 6003105.
            case 10:
                Info = StringTable_AMFConfig.instance.GetString(6003103) + "\n";

                for (int i = 0; i < item.getDynamicValues().Count; i++)
                {
                    SSimpleItem each = item.getDynamicValues()[i] as SSimpleItem;
                    ItemData eachItem = m_ItemBoxController.GetItem(each.getItemId());
                    string inner_name = string.Empty;

                    // Contained class 5 and 8 items show their value inside the name template.
                    if (eachItem.classId == 8 || eachItem.classId == 5)
                    {
                        string idDetail = ((int)each.getDynamicValues()[0]).ToString("N0");
                        inner_name = string.Format(eachItem.name, idDetail);
                    }
                    else
                    {
                        inner_name = eachItem.name;
                    }

                    if (eachItem.classId == 6)
                    {
                        Info = Info + string.Format(StringTable_AMFConfig.instance.GetString(6003104), each.getRefineLevel(), inner_name, each.getCount()) + "\n";
                    }
                    else
                    {
                        Info = Info + string.Format(StringTable_AMFConfig.instance.GetString(6003105), inner_name, each.getCount()) + "\n";
                    }
                }
                break;
            // Class 9 lists the fixed items. It then adds the VIP extra items under a 6003106
            // heading, but only when extraGetVipLevel is above 0 and that list is not empty.
            case 9:
                title = m_ItemBoxController.getTREASURE_Name(item, itemBasic);
                Info = StringTable_AMFConfig.instance.GetString(6003103) + "\n";
                for (int i = 0; i < itemBasic.fixItemListClient.Count; i++)
                {
                    Info = Info + m_ItemBoxController.additemString(itemBasic.fixItemListClient[i]);
                }

                if (itemBasic.extraGetVipLevel > 0 && itemBasic.vipExtraGetItemListClient.Count > 0)
                {
                    Info = Info + string.Format(StringTable_AMFConfig.instance.GetString(6003106), itemBasic.extraGetVipLevel) + "\n";
                    for (int i = 0; i < itemBasic.vipExtraGetItemListClient.Count; i++)
                    {
                        Info = Info + m_ItemBoxController.additemString(itemBasic.vipExtraGetItemListClient[i]);
                    }
                }
                break;
            default:
                title = itemBasic.name;
                Info = itemBasic.functionDesc;
                break;
        }

        // Counts above 1 are appended directly, so a count of 3 gives the title followed by X3.
        if (item.getCount() > 1)
        {
            m_Title.text = title + "X" + item.getCount().ToString();
        }
        else
        {
            m_Title.text = title;
        }

        m_Info.text = Info;

        // The level is always passed to the star display, but the stars are shown only for class 6
        // items.
        int level = item.getRefineLevel();

        //等級---------
        m_ItemCardStar.SetLv(level);

        if (itemBasic.classId == 6)
        {
            m_ItemCardStar.IsOpenLVstar(true);
        }
        else
        {
            m_ItemCardStar.IsOpenLVstar(false);
        }
    }
}
