/*
 * Game UI for this slot game. showUI reads the seat verification response and registers itself as
 * the main stage's game interface. It then restores the buff, the farm positions and the last
 * board on WarshipGameMain and enters the game; hideUI unregisters it. The bet members forward to
 * the game's slot menu.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class WarshipUI : GameUI , MainStageUI.MainStageInterface, ItemCardInterface
{

	public WarshipUI() : base(global::Layer.Last)
	{
	}
    public void BackMainStage()
    {
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
    public bool isPlaying()
    {
        return gameMain.isPlaying;
    }

    public void LastPage()
    {
    }

    private WarshipGameMain gameMain;
    private ItemCardInterface m_ItemCardInterface;
    public override void showUI(params object[] args)
	{
		MainStageUI.GameInterface = this;
		m_ItemCardInterface = this;
		// args[0] must be that response; any other type throws on the cast.
		var data = (SWARSHIPDoSeatVerifyResponse)args[0];
		gameMain = UIGameObject.GetComponent<WarshipGameMain>();
        base.showUI();
		ItemBoxController.Instance.SetNowBuffType(data.getUseItemId());
        gameMain.StopShowAllLine();
        gameMain.setFarmsPos(data.getLastBetFrames());
        // Maps each of 30 flat symbol positions to its reel, six per reel. Each group becomes a
        // Stack built in array order, so the sixth symbol of a reel is on top. Example: positions
        // 6 to 11 form reel 1.
        var order = new int[] { 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4 };
		
		
		//送過來的盤面 , 農場從左邊車輪那先出結果
		var symbol = data.getSymbol()
            .Select((x, i) => new { Index = i, Value = x })
            .GroupBy(x => order[x.Index])
            .Select(x => new Stack<int>(x.Select(v => v.Value).ToArray()))
            .ToArray();
		gameMain.SetSeatData(User.instance.seatData.CurrentSeatData.getMachineid(), data.getUnfull(), symbol);
		gameMain.EnterGame();
		UIManager.instance.SetWaitingUIshow(false, 0, false, 0);
	}

	public override void hideUI()
	{
		MainStageUI.GameInterface = null;
		
		base.hideUI();
	}
	
    public int m_betCount { get { return gameMain.slotMenu.SlotBet.oneBetMoney; } }

    public GameObject BetText
    {
        get
        {
            return gameMain.slotMenu.getBetMoneyText.gameObject;
        }
    }

    public void Item_BetMaxClick(int cardBetMax)
    {
        gameMain.slotMenu.Card_BetMax(cardBetMax);
    }

    public void resetTempBetCount()
    {
        gameMain.slotMenu.resetTempBetCount();
    }
}
