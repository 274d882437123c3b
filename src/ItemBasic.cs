/*
 * Base item definition extended by ItemAnimationCard, ItemBonusPack, ItemChannelBroadcastCard and
 * ItemSilentCard. It holds an id, an icon, a name, a target flag, type and class ids, a
 * description, a stack flag, a refine expire time and a list of refine crystal costs as strings.
 * There are three constructors: an empty one, a copy one that subclasses reach through
 * base(basic), and a full one that turns an object array into the string list. Every other member
 * is a plain get/set pair.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Item basic.
/// </summary>
public class ItemBasic
{
    /// <summary>
    /// Item名Id
    /// </summary>
    private string itemId;
    /// <summary>
    /// Iconリソースファイル名Id
    /// </summary>
    private string iconId;
    /// <summary>
    /// Itemの名前
    /// </summary>
    private string name;
    /// <summary>
    /// 対象となるプレーヤーを必要とするアイテムかどうか。
    /// </summary>
    private bool needTarget;
    /// <summary>
    /// アイテムのタイプ(アイテムクラス)
    /// </summary>
    private int type;
    /// <summary>
    /// クラスのグループ
    /// </summary>
    private int classId;
    /// <summary>
    /// Itemの説明
    /// </summary>
    private string functionDesc;
    /// <summary>
    /// アイテムが重なるかどうか
    /// </summary>
    private bool stackable;

    /// <summary>
    /// Stored and copied as-is; nothing in this class checks its range.
    /// </summary>
    private int refineExpireTime;

    /// <summary>
    /// Null unless the full constructor gets a non-null array or a setter supplies a list.
    /// </summary>
    private List<String> refineCrystalCostList;

    /// <summary>
    /// 初期化処理を行う。
    /// </summary>
    public ItemBasic() { }

    /// <summary>
    /// 初期化処理を行う。
    /// </summary>
    public ItemBasic(ItemBasic basic)
    {
        // Copies each field through the source's getters, so basic must not be null or this throws
        // NullReferenceException.
        this.itemId = basic.getItemId();
        this.iconId = basic.getIconId();
        this.name = basic.getName();
        this.needTarget = basic.isNeedTarget();
        this.type = basic.getType();
        this.classId = basic.getClassId();
        this.functionDesc = basic.getFunctionDesc();
        this.stackable = basic.getStackable();
        this.refineExpireTime = basic.getRefineExpireTime();
        // Copies only the list reference, so the copy and the source share one list. An Add on
        // either shows in both.
        this.refineCrystalCostList = basic.getRefineCrystalCostList();
    }

    /// <summary>
    /// Takes the costs as Object[] and stores each element's ToString(); for example, {5, 10}
    /// becomes ["5", "10"]. A null array leaves the list null, and a null element inside it throws
    /// NullReferenceException.
    /// </summary>
    public ItemBasic(string a_itemId, string a_iconId, string a_name, bool a_needTarget, int a_type, int a_classId, string a_functionDesc, bool a_stackable, int a_refineExpireTime, Object[] a_refineCrystalCostList)
    {
        this.itemId = a_itemId;
        this.iconId = a_iconId;
        this.name = a_name;
        this.needTarget = a_needTarget;
        this.type = a_type;
        this.classId = a_classId;
        this.functionDesc = a_functionDesc;
        this.stackable = a_stackable;
        this.refineExpireTime = a_refineExpireTime;

        // Convertting from object array into string.
        if (a_refineCrystalCostList != null)
        {
            // Builds a new list for each instance, so later changes to the array do not reach it.
            refineCrystalCostList = new List<String>();
            for (int i = 0; i < a_refineCrystalCostList.Length; i++)
            {
                refineCrystalCostList.Add(a_refineCrystalCostList[i].ToString());
            }
        }
    }

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public bool isNeedTarget()
    {
        return needTarget;
    }

    public void setNeedTarget(bool needTarget)
    {
        this.needTarget = needTarget;
    }

    public string getIconId()
    {
        return iconId;
    }

    public void setIconId(string iconId)
    {
        this.iconId = iconId;
    }

    public int getType()
    {
        return type;
    }

    public void setType(int type)
    {
        this.type = type;
    }

    public string getItemId()
    {
        return itemId;
    }

    public void setItemId(string itemId)
    {
        this.itemId = itemId;
    }

    public int getClassId()
    {
        return classId;
    }

    public void setClassId(int classId)
    {
        this.classId = classId;
    }

    public string getFunctionDesc()
    {
        return functionDesc;
    }

    public void setFunctionDesc(string functionDesc)
    {
        this.functionDesc = functionDesc;
    }

    public bool getStackable()
    {
        return stackable;
    }

    public void setStackable(bool stackable)
    {
        this.stackable = stackable;
    }

    public int getRefineExpireTime()
    {
        return refineExpireTime;
    }

    public void setRefineExpireTime(int refineExpireTime)
    {
        this.refineExpireTime = refineExpireTime;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so callers that change it change this item.
    /// </summary>
    public List<string> getRefineCrystalCostList()
    {
        return refineCrystalCostList;
    }

    /// <summary>
    /// Stores the caller's list by reference, with no copy and no null check.
    /// </summary>
    public void setRefineCrystalCostList(List<string> refineCrystalCostList)
    {
        this.refineCrystalCostList = refineCrystalCostList;
    }

}
