/*
 * Tests the send-gift screen: the order in which it checks a gift and which held items its
 * backpack offers. OpenGifts opens the chat window so a friend list exists, sets the level and
 * puts items into SortItemDic under their serial numbers, all before the screen is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenGiftTests : SceneTests
{
	/// <summary>The gift screen of a player whose friend list has come (to the chat window).</summary>
	static Transform OpenGifts(int level, params SSimpleItem[] held)
	{
		TestScene.OpenChat();
		User.instance.userData.Level = level;
		foreach (SSimpleItem item in held)
			User.instance.userData.SortItemDic[item.getSn()] = item;
		return UIManager.instance.ShowUI<SendGiftUI>().UIGameObject.transform.Find("SendGroup");
	}

	static SSimpleItem Held(string sn, string itemId, int refineLevel = 0)
	{
		SSimpleItem item = new SSimpleItem();
		item.setSn(sn);
		item.setItemId(itemId);
		item.setCount(1);
		item.setRefineLevel(refineLevel);
		return item;
	}

	[Fact]
	public void AGiftNeedsTheGiversLevelThenSomethingToGiveThenAReceiver()
	{
		Transform send = OpenGifts(0);
		GameObject sendBtn = send.Find("BtnSend").gameObject;
		TestScene.Click(sendBtn);
		// Level 0 is refused first, with the text formatted with 1 as the level needed.
		Assert.Equal(string.Format(TestScene.Text(6003006), 1), TestScene.Message());

		User.instance.userData.Level = 1;
		TestScene.Click(sendBtn);
		Assert.Equal(TestScene.Text(6003007), TestScene.Message());

		// With money to give, the remaining refusal is for the missing receiver.
		send.Find("SelectMoney/Giveout/money").GetComponent<CustomInputField>().text = "500";
		TestScene.Click(sendBtn);
		Assert.Equal(TestScene.Text(51047), TestScene.Message());
	}

	[Fact]
	public void TheBackpackOffersOnlyTradableItemsThatAreNeitherCoinsNorCrystalsNorUnrefinedGameCards()
	{
		Transform send = OpenGifts(5, Held("a", "BOOM"), Held("b", "GOLD_COIN"), Held("c", "CRYSTAL"), Held("d", "ELF_BONUS_GAME"), Held("e", "DOGGY_FREE_GAME", 2));
		SGItemBoxGroup backpack = send.Find("m_cpSGItemBoxGroup").GetComponent<SGItemBoxGroup>();
		// Of the five items, the bomb and the game card refined to level 2 are offered; the coins,
		// the crystals and the unrefined game card are left out.
		Assert.Equal(new[] { "a", "e" }, backpack.DicItemInBackpack.ConvertAll(i => i.getSn()));
	}
}
