/*
 * Tests the item box: which held items it lists, and how a game card's use stays open until a spin
 * takes it. ItemBoxController.Instance outlives a single test, so Dispose cancels any game card
 * left in use before the scene is torn down. Held builds an item with a serial number, item ID,
 * count and the dynamic values that some items show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenItemTests : SceneTests
{
	public override void Dispose()
	{
		if (ItemBoxController.Instance.IsUseGameCard) ItemBoxController.Instance.CloseCancelGameCardBtn(false);
		base.Dispose();
	}

	static SSimpleItem Held(string sn, string itemId, int count, params object[] values)
	{
		SSimpleItem item = new SSimpleItem();
		item.setSn(sn);
		item.setItemId(itemId);
		item.setCount(count);
		item.setDynamicValues(new List<object>(values));
		return item;
	}

	[Fact]
	public void TheItemBoxShowsEachKnownHeldItemByNameAndCountAndOffersToCashGoldCards()
	{
		TestScene.LogIn("Amy", 5, "5000");
		UserData data = User.instance.userData;
		// The dynamic value 1000 goes into the card's shown name and its count of 2 shows, while
		// the single bomb shows no count.
		data.SortItemDic["g1"] = Held("g1", "GOLD_COIN", 2, 1000);
		// Items in UnSortItemList are sorted into the box when it opens, which empties the list.
		data.UnSortItemList.Add(Held("b1", "BOOM", 1));
		// An unknown item ID and an item with a count of zero are not listed.
		data.SortItemDic["n1"] = Held("n1", "NO_SUCH_ITEM", 1);
		data.SortItemDic["s1"] = Held("s1", "SILENT", 0);

		Transform box = UIManager.instance.ShowUI<ItemBoxUI>().UIGameObject.transform;
		Transform list = box.Find("ItemList").GetComponent<ScrollRect>().content;
		List<string> shown = new List<string>();
		foreach (ItemBoxEntry entry in list.GetComponentsInChildren<ItemBoxEntry>())
			shown.Add(entry.name + "=" + entry.m_Name.text + (entry.m_Count.gameObject.activeSelf ? " x" + entry.m_Count.text : ""));
		Assert.Equal(new[] { "g1=1,000金幣卡 x2", "b1=爆炸卡" }, shown);
		Assert.Empty(data.UnSortItemList);
		// A held gold card makes the button that cashes them all show.
		Assert.True(box.Find("GetAllCoinBtn").gameObject.activeSelf);
	}

	[Fact]
	public void AGameCardWaitsForTheSpinAndLeavesTheItemsOnlyWhenASpinTakesIt()
	{
		TestScene.LogIn("Amy", 5, "5000");
		UserData data = User.instance.userData;
		SSimpleItem card = Held("c1", "ELF_BONUS_GAME", 1);
		data.SortItemDic["c1"] = card;
		// ItemList holds the per-ID count that IsItemCadrCanUse reads.
		data.ItemList["ELF_BONUS_GAME"] = 1;

		ItemBoxController.Instance.UseGameCard(card);
		Assert.True(ItemBoxController.Instance.IsUseGameCard);
		Assert.Equal("c1", ItemBoxController.Instance.GetGameCardSn);
		// Cancelling ends the use but keeps the card, which stays usable.
		ItemBoxController.Instance.CloseCancelGameCardBtn(false);   // cancelled
		Assert.False(ItemBoxController.Instance.IsUseGameCard);
		Assert.True(ItemBoxController.Instance.IsItemCadrCanUse("ELF_BONUS_GAME"));

		ItemBoxController.Instance.UseGameCard(card);
		// Closing with true removes the item by serial number and brings its ID count to 0, so it
		// can no longer be used.
		ItemBoxController.Instance.CloseCancelGameCardBtn(true);    // a spin took it
		Assert.False(data.SortItemDic.ContainsKey("c1"));
		Assert.Equal(0, data.ItemList["ELF_BONUS_GAME"]);
		Assert.False(ItemBoxController.Instance.IsItemCadrCanUse("ELF_BONUS_GAME"));
	}
}
