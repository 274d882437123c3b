/*
 * Tests the Quanotra card table's voucher handling. The hall option names the voucher a card needs
 * and its price in coins. Hold puts items into the player's SortItemDic, and the table counts only
 * that hall's voucher. A draw without one opens the shop, whose combine button checks the entered
 * count against the player's money.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

public class GameQuanotraTests
{
	/// <summary>
	/// Puts an item into the player's item dictionary under its sn. Distinct sn values are separate
	/// stacks, and the same sn replaces the earlier stack.
	/// </summary>
	static void Hold(string itemId, string sn, int count)
	{
		SSimpleItem item = new SSimpleItem();
		item.setItemId(itemId);
		item.setSn(sn);
		item.setCount(count);
		// Keyed by sn, so two stacks of the same voucher add up when counted.
		User.instance.userData.SortItemDic[sn] = item;
	}

	/// <summary>The texts of the message box now up.</summary>
	static string Message()
	{
		List<string> texts = new List<string>();
		// Gathers every Text under the box, inactive ones included, into one "|"-joined string so
		// Assert.Contains can look for a message anywhere in it.
		foreach (Text text in UIManager.instance.GetUI<MessageBoxUI>().UIGameObject.GetComponentsInChildren<Text>())
			texts.Add(text.text);
		return string.Join("|", texts);
	}

	[Fact]
	public void ACardTakesAVoucherOfTheHallWithoutOneTheShopOffersTheShortfallAndChecksTheMoneyForIt()
	{
		TestScene.Open();
		// The current game type must match the hall option's halltype for the table to find its
		// voucher and price.
		User.instance.GameType = "HALL_100";
		QuanotraHallOption hall = new QuanotraHallOption();
		hall.setHalltype("HALL_100");
		hall.setQuanotraVoucherId("VOUCHER_100");
		hall.setQuanotraVoucherNeedGoldCoin(50);
		UIManager.instance.GetUI<QuanotraHallUI>().hallOptions = new List<QuanotraHallOption> { hall };
		// The table as the seat check opens it, with a pool of blank cards.
		SQuanotraDoSeatVerifyResponse seat = new SQuanotraDoSeatVerifyResponse();
		// The seat reply needs a pool of card results; ten blank ones are enough to build the
		// cards.
		seat.setRestOfItems(new List<QuanotraDrawResult>());
		for (int i = 0; i < 10; i++)
			seat.getRestOfItems().Add(new QuanotraDrawResult());
		seat.setHallRecords(new List<MarqueeTextContainer>());
		QuanotraController table = UIManager.instance.ShowUI<QuanotraUI>(seat).m_Controller;
		Cardmove card = table.m_Cards[0];

		// Two stacks of the hall's voucher (2 + 1) and one stack of another voucher.
		Hold("VOUCHER_100", "a", 2);
		Hold("VOUCHER_100", "b", 1);
		Hold("VOUCHER_500", "c", 5);
		table.UpdatePlayer_Voucher();
		// Only VOUCHER_100 counts, so the total is 2 + 1 = 3 and the five VOUCHER_500 are ignored.
		Assert.Equal(3, table.getPlayer_Voucher);
		Assert.Equal("3", table.m_VoucherText.text);
		Assert.True(table.IsVoucherEnough());
		Assert.False(table.m_Shop.gameObject.activeSelf);

		// With the items cleared and the count refreshed, the player holds no vouchers.
		User.instance.userData.SortItemDic.Clear();
		table.UpdatePlayer_Voucher();
		// The draw is refused: play does not start, and the shop opens offering the shortfall of
		// 1.
		table.DrawCard(card);
		Assert.False(table.getQuanotraIsPlaying);
		Assert.True(table.m_Shop.gameObject.activeSelf);
		Assert.Equal("1", table.m_Shop.m_InputFile.text);

		// Three vouchers at 50: 150 is more than 100, and then the price to confirm.
		User.instance.userData.Money = 100;
		// Three vouchers at 50 cost 150, more than the 100 in hand, so the combine click shows the
		// not-enough-money message.
		table.m_Shop.m_InputFile.text = "3";
		table.m_Shop.CombinClick();
		Assert.Contains(StringTable_AMFConfig.instance.GetString(11200), Message());
		// With 1000 coins, the same count passes the money check and asks to confirm the 150
		// price.
		User.instance.userData.Money = 1000;
		table.m_Shop.CombinClick();
		Assert.Contains(string.Format(StringTable_AMFConfig.instance.GetString(6010024), "150"), Message());
		// A count of 0 gets its own message instead of a price.
		table.m_Shop.m_InputFile.text = "0";
		table.m_Shop.CombinClick();
		Assert.Contains(StringTable_AMFConfig.instance.GetString(6010023), Message());
		TestScene.Close();
	}
}
