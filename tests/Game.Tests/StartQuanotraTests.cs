using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Quanotra from the lobby, against the server stand-in as the program joins it.
/// </summary>
public partial class StartTests
{
	[Fact]
	public void AQuanotraVoucherIsBoughtWithCoinsAndDrawnForAPrizePaidInCoins()
	{
		GameServer.Character amy = Account("amy01", "Amy", 1000);
		EnterLobby("amy01");
		MainStageUI lobby = UIManager.instance.GetUI<MainStageUI>();
		Click("Grid/QUANOTRA/Game");
		Click("QuanotraHallUI/HALL_100");
		Until(() => UIManager.instance.IsUIExistAndActive<QuanotraUI>());
		QuanotraUI ui = UIManager.instance.GetUI<QuanotraUI>();
		QuanotraController table = ui.m_Controller;
		Assert.Equal("0", TestScene.Text(ui, "m_VoucherText"));

		// No voucher yet: the shop opens on the one missing; two are bought at 100 each.
		Click("Cards/Card0");
		Until(() => table.m_Shop.gameObject.activeSelf);
		Type("m_Shop/m_InputFile", "2");
		Click("m_Shop/CombinBtn");
		Click("Window_YesNo/YesBtn");
		Until(() => TestScene.Text(ui, "m_VoucherText") == "2" && !table.m_Shop.gameObject.activeSelf);
		Until(() => TestScene.Text(lobby, "GameInfoUI/Money/txt") == "800");

		Click("Cards/Card0");
		Until(() => TestScene.Text(ui, "m_VoucherText") == "1" && TestScene.Text(ui, "m_DrawCountText") == "1");
		SSimpleItem prize = table.getdrawItems[0].getItem();
		decimal won = prize == null ? 0 : Convert.ToDecimal(prize.getDynamicValues()[0]);
		Until(() => TestScene.Text(lobby, "GameInfoUI/Money/txt") == (800 + won).ToString("N0"));
		lock (m_Server.World) Assert.Equal(800 + won, amy.GoldCoin);
	}
}
