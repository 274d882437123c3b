using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item box: the items that the player holds, one ItemBoxEntry each. In a game, a click on a
/// game card of that game sets it for the next spin (ItemBoxController.UseGameCard) and closes the
/// box. A click on a change name card opens the rename window (ChangeNameWindow) for it, and one
/// on a broadcast card sends the line typed in the box's broadcast input to every player's chat.
/// "Get all coins" turns every gold coin card into coins: one use request per card, and
/// Itembox_GetAllCoinWindow counts them up; while it runs (isChangeGoldCard) the list is left as
/// it is, and the window refreshes it when it ends.
/// </summary>
public class ItemBoxUI : UIBase
{
    private const string ItemEntryPrefab = "ItemEntry";
    private const string GetAllCoinWindowPrefab = "Itembox_GetAllCoinWindow";
    private const string ChangeNameWindowPrefab = "ChangeNameWindow";

    private GameObject m_CloseBtn;
    private GameObject m_BlockPage;
    private GameObject m_GetAllCoinBtn;
    private ScrollRect m_ItemList;
    private InputField m_BroadcastInput;

    /// <summary>
    /// Set while the gold coin cards are being turned into coins.
    /// </summary>
    public bool isChangeGoldCard;

    public ItemBoxUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        m_CloseBtn = UIGameObject.transform.Find("CloseBtn").gameObject;
        m_BlockPage = UIGameObject.transform.Find("BG/BlockPage").gameObject;
        m_GetAllCoinBtn = UIGameObject.transform.Find("GetAllCoinBtn").gameObject;
        m_ItemList = UIGameObject.transform.Find("ItemList").GetComponent<ScrollRect>();
        m_BroadcastInput = UIGameObject.transform.Find("BroadcastInput").GetComponent<InputField>();

        AddButtonEvent(m_CloseBtn, ClickClose, EffectSound.UI_Close);
        AddButtonEvent(m_BlockPage, ClickClose, EffectSound.UI_Close);
        AddButtonEvent(m_GetAllCoinBtn, ClickGetAllCoin, EffectSound.UI_Confirm);
    }

    public override void showUI()
    {
        base.showUI();
        updatePlayerItem();
        HotKeyManager.Escmanger.Add(hideUI);
    }

    public override void hideUI()
    {
        base.hideUI();
        HotKeyManager.Escmanger.Remove(hideUI);
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    /// <summary>
    /// Sorts newly got items into the held items (by serial number, a later one replacing an
    /// earlier) and shows every held item that the item table knows.
    /// </summary>
    public void updatePlayerItem()
    {
        if (isChangeGoldCard)
        {
            return;
        }

        UserData userData = User.instance.userData;
        foreach (SSimpleItem item in userData.UnSortItemList)
        {
            userData.SortItemDic[item.getSn()] = item;
        }
        userData.UnSortItemList.Clear();

        CommonFunc.DestoryAllChild(m_ItemList.content);
        GameObject prefab = ResourceCenter.instance.getResource(ItemEntryPrefab, ".prefab", "Prefabs/UI/") as GameObject;
        bool hasGoldCard = false;
        foreach (SSimpleItem item in userData.SortItemDic.Values)
        {
            ItemData data = ItemBoxController.Instance.GetItem(item.getItemId());
            if (data == null || item.getCount() <= 0)
            {
                continue;
            }
            hasGoldCard |= data.classId == ItemClass.GOLD_COIN;

            GameObject entryObj = UnityEngine.Object.Instantiate(prefab);
            entryObj.name = item.getSn();
            entryObj.transform.SetParent(m_ItemList.content, false);
            entryObj.transform.localScale = Vector3.one;

            ItemBoxEntry entry = entryObj.GetComponent<ItemBoxEntry>();
            entry.m_SimpleItemData = item;
            entry.SetEntryInfo(true);
            entryObj.GetComponent<ScrollRectDragChild>().DragChildSet(m_ItemList);

            SSimpleItem clicked = item;
            Button button = entryObj.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate () { ClickItem(clicked); });
        }
        m_GetAllCoinBtn.SetActive(hasGoldCard);
    }

    /// <summary>
    /// A game card is one whose table entry names a card type. It works in the game that it names
    /// (any game when it names none) and not in those that it rules out, and one card at a time.
    /// A broadcast card leaves the items when the server has sent its line.
    /// </summary>
    private void ClickItem(SSimpleItem item)
    {
        ItemData data = ItemBoxController.Instance.GetItem(item.getItemId());
        if (data != null && data.classId == ItemClass.CHANGE_NAME)
        {
            GameObject window = UnityEngine.Object.Instantiate(ResourceCenter.instance.getResource(ChangeNameWindowPrefab, ".prefab", "Prefabs/UI/") as GameObject);
            window.transform.SetParent(UIGameObject.transform, false);
            window.GetComponent<ChangeNameWindow>().setItemSn(item.getSn());
            window.SetActive(true);
            return;
        }
        if (data != null && data.classId == ItemClass.CHANNEL_BROADCAST_CARD && m_BroadcastInput.text != string.Empty)
        {
            MessageHandler.instance.send(MessageTypeID.C_ZONE_USE_BROADCAST_CARD_REQUEST, MessageTypeID.S_ZONE_USE_BROADCAST_CARD_RESPONSE,
                new CUseBroadcastCardRequest(item.getSn(), m_BroadcastInput.text), o =>
                {
                    if (!MessageErrorCodeManager.instance.CheckReturnSucess(o.ToString(), MessageBoxPos.Msg))
                        return;
                    ItemBoxController.Instance.TakeOne(item);
                    m_BroadcastInput.text = string.Empty;
                    updatePlayerItem();
                });
            return;
        }
        if (data == null || string.IsNullOrEmpty(data.gameCardType) || !GameManager.instance.IsInGame()
            || ItemBoxController.Instance.IsUseGameCard)
        {
            return;
        }
        string game = User.instance.GameName;
        bool forThisGame = string.IsNullOrEmpty(data.useGame) || data.useGame == game;
        bool ruledOut = data.notUseGames != null && Array.IndexOf(data.notUseGames, game) >= 0;
        if (!forThisGame || ruledOut)
        {
            return;
        }
        ItemBoxController.Instance.UseGameCard(item);
        hideUI();
    }

    /// <summary>
    /// Uses every gold coin card. The coins got are the cards' values, one card a count: the
    /// window lists them by value.
    /// </summary>
    private void ClickGetAllCoin(GameObject obj)
    {
        List<SSimpleItem> cards = new List<SSimpleItem>();
        long coinValue = 0;
        foreach (SSimpleItem item in new List<SSimpleItem>(User.instance.userData.SortItemDic.Values))
        {
            ItemData data = ItemBoxController.Instance.GetItem(item.getItemId());
            if (data == null || data.classId != ItemClass.GOLD_COIN || item.getDynamicValues() == null || item.getDynamicValues().Count == 0)
            {
                continue;
            }
            for (int i = item.getCount(); i > 0; i--)
            {
                MessageHandler.instance.send(MessageTypeID.C_ZONE_USE_ITEM_REQUEST, new CUseItemRequest(item.getSn(), string.Empty));
                coinValue += Convert.ToInt64(item.getDynamicValues()[0]);
                cards.Add(item);
                ItemBoxController.Instance.TakeOne(item);
            }
        }
        if (cards.Count == 0)
        {
            return;
        }

        isChangeGoldCard = true;
        m_GetAllCoinBtn.SetActive(false);
        GameObject prefab = ResourceCenter.instance.getResource(GetAllCoinWindowPrefab, ".prefab", "Prefabs/UI/") as GameObject;
        GameObject window = UnityEngine.Object.Instantiate(prefab);
        window.transform.SetParent(UIGameObject.transform, false);
        window.transform.localScale = Vector3.one;
        window.SetActive(true);
        window.GetComponent<Itembox_GetAllCoinWindow>().setContent(cards, coinValue);
    }

    private void ClickClose(GameObject obj)
    {
        hideUI();
    }
}
