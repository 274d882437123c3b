using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The betting table of a baccarat round: five areas (their order is the server's betType and
/// the order of Bacr_DataBase.Odds), the chip the player bets with, the bets of every player and
/// the player's own bets.
/// </summary>
public class Bacr_Table : MonoBehaviour
{
    /// <summary>
    /// Player, Player pair, Banker pair, Banker, Tie. Player, Banker and Tie match the winner codes
    /// 0, 3 and 4 of BacrGameResult.
    /// </summary>
    public enum TableArea : byte
    {
        P = 0,
        PP = 1,
        BP = 2,
        B = 3,
        T = 4,
    }

    /// <summary>
    /// By area.
    /// </summary>
    public Button[] areaButtons;
    public Text[] totalBetTexts;
    public Text[] selfBetTexts;

    /// <summary>
    /// The five chips, valued by the table setting's coin1Value to coin5Value.
    /// </summary>
    public Button[] chipButtons;
    public Text[] chipTexts;

    /// <summary>
    /// Bets are taken only while this is set (the betting step).
    /// </summary>
    public bool canBet;

    private int[] m_chipValues = new int[5];
    private int m_chip;
    private Dictionary<TableArea, int> m_selfBets = NewBets();

    public Dictionary<TableArea, int> SelfBets
    {
        get { return m_selfBets; }
    }

    /// <summary>
    /// The sum of the player's own bets this round.
    /// </summary>
    public int SelfBetTotal
    {
        get
        {
            int total = 0;
            foreach (int bet in m_selfBets.Values)
            {
                total += bet;
            }
            return total;
        }
    }

    private void Awake()
    {
        for (int i = 0; i < areaButtons.Length; i++)
        {
            TableArea area = (TableArea)i;
            areaButtons[i].onClick.AddListener(() => Bet(area));
        }
        for (int i = 0; i < chipButtons.Length; i++)
        {
            int slot = i;
            chipButtons[i].onClick.AddListener(() => m_chip = m_chipValues[slot]);
        }
    }

    /// <summary>
    /// Takes the table's chip values; the smallest chip is picked.
    /// </summary>
    public void SetSetting(BacrTableSettingInfo setting)
    {
        m_chipValues = new int[] { setting.coin1Value, setting.coin2Value, setting.coin3Value, setting.coin4Value, setting.coin5Value };
        for (int i = 0; i < chipTexts.Length && i < m_chipValues.Length; i++)
        {
            chipTexts[i].text = m_chipValues[i].ToString("N0");
        }
        m_chip = m_chipValues[0];
    }

    /// <summary>
    /// The bets of every player, by area.
    /// </summary>
    public void ShowTotalBets(Dictionary<TableArea, int> bets)
    {
        foreach (KeyValuePair<TableArea, int> bet in bets)
        {
            totalBetTexts[(int)bet.Key].text = bet.Value == 0 ? string.Empty : bet.Value.ToString("N0");
        }
    }

    /// <summary>
    /// The player's own bets, by area.
    /// </summary>
    public void SetSelfBets(Dictionary<TableArea, int> bets)
    {
        m_selfBets = NewBets();
        foreach (KeyValuePair<TableArea, int> bet in bets)
        {
            m_selfBets[bet.Key] = bet.Value;
        }
        ShowSelfBets();
    }

    /// <summary>
    /// A new round: no bets on the table.
    /// </summary>
    public void ClearBets()
    {
        m_selfBets = NewBets();
        ShowSelfBets();
        ShowTotalBets(NewBets());
    }

    /// <summary>
    /// Bets the picked chip on an area; the bet counts once the server takes it.
    /// </summary>
    public void Bet(TableArea area)
    {
        if (!canBet || m_chip <= 0)
        {
            return;
        }
        int value = m_chip;
        CBacrPlayerBetRequest request = new CBacrPlayerBetRequest();
        request.betInfoList = new List<BacrBetInfo> { new BacrBetInfo() { betType = (byte)area, betValue = value } };
        MessageHandler.instance.send(MessageTypeID.C_BACR_PLAYER_BET, MessageTypeID.S_BACR_PLAYER_BET_RESULT, request, delegate (object obj)
        {
            SBacrPlayerBetResult result = obj as SBacrPlayerBetResult;
            if (result == null || !MessageErrorCodeManager.instance.CheckReturnSucess(result.getErrorCode().ToString(), MessageBoxPos.Msg))
            {
                return;
            }
            m_selfBets[area] += value;
            ShowSelfBets();
        }, null, false, ModuleIDType.GAME_TYPE_ONLY, User.instance.ModuleID, TimeoutState.TIMEOUT_NONE);
    }

    /// <summary>
    /// What the player's bets bring back from a round: a winning area returns its bet and the bet
    /// times its pay rate (rates by area, as Bacr_DataBase.Odds); on a tie the Player and Banker
    /// bets come back as they were; every other bet is lost.
    /// </summary>
    public static decimal Payout(Dictionary<TableArea, int> bets, BacrGameResult result, decimal[] rates)
    {
        decimal payout = 0m;
        foreach (KeyValuePair<TableArea, int> bet in bets)
        {
            if (IsWin(bet.Key, result))
            {
                payout += bet.Value + bet.Value * rates[(int)bet.Key];
            }
            else if (result.Winner == (byte)TableArea.T && (bet.Key == TableArea.P || bet.Key == TableArea.B))
            {
                payout += bet.Value;
            }
        }
        return payout;
    }

    /// <summary>
    /// Whether an area wins: Player, Banker or Tie by the winner code, a pair area by its pair.
    /// </summary>
    public static bool IsWin(TableArea area, BacrGameResult result)
    {
        switch (area)
        {
            case TableArea.PP:
                return result.PlayerPair;
            case TableArea.BP:
                return result.BankerPair;
            default:
                return result.Winner == (byte)area;
        }
    }

    private void ShowSelfBets()
    {
        foreach (KeyValuePair<TableArea, int> bet in m_selfBets)
        {
            selfBetTexts[(int)bet.Key].text = bet.Value == 0 ? string.Empty : bet.Value.ToString("N0");
        }
    }

    private static Dictionary<TableArea, int> NewBets()
    {
        Dictionary<TableArea, int> bets = new Dictionary<TableArea, int>();
        foreach (TableArea area in Enum.GetValues(typeof(TableArea)))
        {
            bets.Add(area, 0);
        }
        return bets;
    }
}
