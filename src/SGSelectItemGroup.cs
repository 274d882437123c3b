/*
 * Keeps a gift selection of up to five item stacks and shows them as item entries placed in a
 * fixed row of slot transforms. AddAItemToSelectList and SubAItemFromSelectList change the
 * DicSelectItem list first, then create, refresh or remove the matching entry, so the list and the
 * slots stay in step. Each entry holds the same SSimpleItem object that sits in the list, so count
 * changes made through the list are seen through the entry. Clicking an entry takes one unit out
 * of the selection and hands it back to the item box group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGSelectItemGroup : MonoBehaviour
{

	[SerializeField]
	SGItemBoxGroup m_ItemBoxGroup;
	[SerializeField]
	RectTransform[] m_ItemPos;
	[SerializeField]
	GameObject[] m_ItemDelete;
	const string m_sItemEntry = "ItemEntry";
	/// <summary>
	/// Public so the send group can read serial numbers and counts when building a request, and can
	/// clear it on reset.
	/// </summary>
	public List<SSimpleItem> DicSelectItem = new List<SSimpleItem>();

	// Use this for initialization
	void Awake()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
	public void RemoveAllItem()
	{
		foreach (RectTransform item in m_ItemPos) {
			CommonFunc.DestoryAllChild(item.transform);
		}	
	}
	public void AddAItemToSelectList(SSimpleItem itemData)
	{
		bool bUpdateCount = false;
		ItemData cItemData = ItemBoxController.Instance.GetItem(itemData.getItemId());
		if (cItemData==null)
		{
			Debuger.LogError("道具ID:" + itemData.getItemId() + "讀取道具數據表失敗！");
			return;
		}
		// Stackable items merge by serial number: selecting a stack that already has count 2 makes
		// it 3 and only refreshes its label, with no new entry.
		if (cItemData.stackable==1) {
			foreach (SSimpleItem item in DicSelectItem) {
				if (item.getSn ()==itemData.getSn ()) {
					item.setCount (item.getCount () + 1);
					UpdateSelectItem (item);
					bUpdateCount = true;
					break;
				}
			}
		}
		// A new selection is a new SSimpleItem built from the incoming item with count 1. With
		// five selections already held, a system message is shown instead and nothing is added.
		if (!bUpdateCount&&DicSelectItem.Count < 5) {
			SSimpleItem CItemData = new SSimpleItem (itemData);
			CItemData.setCount (1);
			DicSelectItem.Add (CItemData);
			CreateItem (CItemData);
			UpdateSelectItem (CItemData);
		} else if (!bUpdateCount&&DicSelectItem.Count >= 5) {
			MessageBoxUI msgBox= UIManager.instance.GetUI<MessageBoxUI>();
			msgBox.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(51041), MessageBoxType.BOX_OK, null, null, 
				null, null, false, null, true, 7f, 548);
		}
		UpdateUI ();
	}

	public void SubAItemFromSelectList(SSimpleItem itemData)
	{
		SSimpleItem cRemoveItem = null;
		foreach (SSimpleItem item in DicSelectItem) {
			ItemData cItemData = ItemBoxController.Instance.GetItem(item.getItemId());
			if (cItemData ==null)
			{
				Debuger.LogError("道具ID:" + item.getItemId() + "讀取道具數據表失敗！");
				continue;
			}
			if (item.getSn()==itemData.getSn())
			{
				if (cItemData.stackable!=1&&item.getSn()!=itemData.getSn())
				{
					continue;
				}
				// When the count reaches 0 the loop stops and the removal happens after the loop,
				// since removing from a list while enumerating it throws.
				item.setCount (item.getCount () - 1);
				if (item.getCount () == 0) {
					cRemoveItem=item;
					break;
				}
				else {
					UpdateSelectItem (item);
				}
			}
		}
		if (cRemoveItem!=null) {
			// DeleteItem runs before the list removal; it finds the slot by the entry whose shared
			// item now has count 0.
			DeleteItem (cRemoveItem);
			DicSelectItem.Remove (cRemoveItem);
		}
		UpdateUI ();
	}
	void UpdateUI()
	{
		
	}
	void CreateItem(SSimpleItem itemData)
	{
		// Items with this id stay in the list but get no visible entry.
		if (itemData.getItemId()=="CRYSTAL")
		{
			return;
		}
		RectTransform posForItem = null;
		// Takes the first empty slot, so entries fill the row from the left.
		foreach (RectTransform item in m_ItemPos) {
			if (item.childCount == 0) {
				posForItem = item;
				break;
			}	
		}

		GameObject m_goObject = Instantiate(ResourceCenter.instance.getResource(m_sItemEntry, ".prefab", "Prefabs/UI/")) as GameObject;
		m_goObject.name = m_sItemEntry;
		m_goObject.GetComponent<RectTransform>().SetParent(posForItem.transform, false);
		m_goObject.GetComponent<RectTransform>().localScale = new Vector3(0.75f, 0.75f);
		m_goObject.GetComponent<RectTransform>().localPosition = new Vector3(0, -15, 0);
		m_goObject.GetComponent<ItemBoxEntry>().m_SimpleItemData = itemData;
		m_goObject.GetComponent<ItemBoxEntry>().SetEntryInfo(false);
		m_goObject.GetComponent<ItemBoxEntry>().SetDisable (true);
		// The entry comes from the backpack prefab. Its drag handling is removed and its old click
		// handlers are cleared, so a click only returns the item.
		Destroy (m_goObject.GetComponent<ScrollRectDragChild> ());
		m_goObject.GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_goObject.GetComponent<Button> ().onClick.AddListener (delegate() {
			SubAItemFromSelectList(itemData);
			m_ItemBoxGroup.AddAItemToBackpack(itemData);
			// 播放按鈕音效
			AudioManager.instance.EffectSound_Play(EffectSound.UI_Choose, false, 0f, 0.8f);
		});
	}
	void DeleteItem(SSimpleItem itemData)
	{
		RectTransform posDetele = null;
		foreach (RectTransform item in m_ItemPos) {
			if (item.childCount!=0) {
				SSimpleItem CItemData = item.GetComponentInChildren<ItemBoxEntry> ().m_SimpleItemData;
				if (CItemData.getItemId()==itemData.getItemId()&&CItemData.getCount()==0)
				{
					posDetele = item;
					break;
				}
			}
		}
		if (posDetele!=null)
		{
			CommonFunc.DestoryAllChild(posDetele.transform);
			// The slot index is taken as the sibling index minus one, so slot j sits at sibling
			// j+1. Later entries then shift one slot left: removing slot 1 moves slot 2 to 1, 3 to
			// 2 and 4 to 3, which leaves slot 4 empty.
			int RemoveIdx = posDetele.GetSiblingIndex() - 1;
			for (int j = RemoveIdx; j < 4; j++)
			{
				if (m_ItemPos[j + 1].transform.childCount == 0)
					continue;
				Transform CTran = m_ItemPos[j + 1].transform.GetChild(0);
				CTran.SetParent(m_ItemPos[j]);
				CTran.localPosition = new Vector3(0, -10, 0);
			}
		}
	}
	void UpdateSelectItem(SSimpleItem itemData)
	{
		ItemData cItemData = ItemBoxController.Instance.GetItem(itemData.getItemId());
		if (cItemData==null)
		{
			Debuger.LogError("道具ID:" + itemData.getItemId() + "讀取道具數據表失敗！");
		}
		RectTransform posDetele = null;
		foreach (RectTransform item in m_ItemPos) {
			if (item.childCount!=0) {
				ItemBoxEntry cEntry = item.GetComponentInChildren<ItemBoxEntry> ();
				if (cEntry.m_SimpleItemData.getSn()==itemData.getSn())
				{
					if (cItemData.stackable!=1&&cEntry.m_SimpleItemData.getSn()!=itemData.getSn())
					{
						continue;
					}
					// The count shown comes from the entry's shared item, which the list changes
					// have already updated.
					cEntry.SetCount (cEntry.m_SimpleItemData.getCount(),true);
					cEntry.SetLockBG (false);
					break;
				}
			}
		}	
	}
}
