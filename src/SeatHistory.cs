/*
 * Fills a detail panel for one seat and lets the player sit there or open the occupant's profile.
 * Open sets texts from string-table keys on the SeatList's SeatListData, then optional halloween
 * lamps, the spin history, a state icon and the action button, and finally shows the panel. The
 * stored seatData is what OnClick and OnPlayerInfoClick use afterwards. While active, the panel is
 * registered with the Esc handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SeatHistory : MonoBehaviour
{
    public GearsGameObject stateButton;
    public GearsSprite machineIcon;
    public Text machineNun;
    public Text unbonusCountString;
    public Text historyCountString;
    public Text unbonusCount;
    public Text[] historyCounts;
    public SeatList seatList;
    public PlayerInfo playerInfo;
    public List<Image> lights;
    public Text MGDHHistory;
    private ISeatInfo seatData;

    public void Open(ISeatInfoHistory seatData)
    {
        // The argument is cast to ISeatInfo, so it must implement both interfaces. Below, history
        // calls go through the parameter and state calls through the field.
        this.seatData = (ISeatInfo)seatData;
        machineNun.text = string.Format(StringTable_AMFConfig.instance.GetString("str_seat_num"), this.seatData.getMachineid().ToString());
        unbonusCountString.text = StringTable_AMFConfig.instance.GetString(seatList.seatListData.stringTable_未進全盤轉數);
        historyCountString.text = StringTable_AMFConfig.instance.GetString(seatList.seatListData.stringTable_歷史轉數);

        foreach(Image light in lights)
        {
            // All lamps are cleared to transparent first, so a seat outside a halloween list shows
            // none.
            light.color = Color.white * 0;
        }

        if (seatList.seatListData.halloweenLight)
        {
            foreach (Image light in lights)
            {
                light.color = Color.white * 0.5f;
            }
            // This path needs the seat to implement IHalloweenLight. lightType is 1-based, e.g.
            // lightType 3 lights lights[2] at full white while the others stay at half.
            IHalloweenLight info = seatData as IHalloweenLight;
            foreach(Slot3X3HalloweenLightStat stat in info.getLight())
            {
                if (stat.stat)
                {
                    lights[stat.lightType - 1].color = Color.white;
                }
            }
        }

        unbonusCount.text = seatData.GetUnbonusCount().ToString();
        // For games other than MGDH, every history entry fills a slot and missing slots show a
        // dash. For MGDH the last entry goes to MGDHHistory instead: with 4 entries and 5 slots,
        // slots 0-2 get entries 0-2, slots 3-4 show dashes, and entry 3 goes to MGDHHistory.
        if (seatList.seatListData.gameName != "MGDH")
        {
            for (int i = 0; i < historyCounts.Length; i++)
            {
                if (i >= seatData.GetHistorysCount().Count)
                {
                    historyCounts[i].text = "- " + StringTable_AMFConfig.instance.GetString(seatList.seatListData.stringTable_轉);
                    continue;
                }
                historyCounts[i].text = seatData.GetHistorysCount()[i].ToString() + " " + StringTable_AMFConfig.instance.GetString(seatList.seatListData.stringTable_轉);
            }
            MGDHHistory.transform.parent.gameObject.SetActive(false);
        }else
        {
            for (int i = 0; i < historyCounts.Length; i++)
            {
                if (i >= seatData.GetHistorysCount().Count - 1)
                {
                    historyCounts[i].text = "- " + StringTable_AMFConfig.instance.GetString(seatList.seatListData.stringTable_轉);
                    continue;
                }
                historyCounts[i].text = seatData.GetHistorysCount()[i].ToString() + " " + StringTable_AMFConfig.instance.GetString(seatList.seatListData.stringTable_轉);
            }
            MGDHHistory.text = seatData.GetHistorysCount()[seatData.GetHistorysCount().Count - 1].ToString() + " " + StringTable_AMFConfig.instance.GetString(seatList.seatListData.stringTable_轉);
            MGDHHistory.transform.parent.gameObject.SetActive(true);
        }


        // State 0 uses icon 0. State 1 uses icon 1 or 2 depending on IsGender, states 2 and 3
        // share icon 3, and state 4 uses icon 4. Any other value keeps the previous icon.
        switch (this.seatData.getStat())
        {
            case 0:
                machineIcon.index = 0;
                break;
            case 1:
                machineIcon.index = this.seatData.IsGender()? 1 : 2;
                break;
            case 4:
                machineIcon.index = 4;
                break;
            case 2:
            case 3:
                machineIcon.index = 3;
                break;
        }

        // States 0 and 1 always show the button. States 2 to 4 show it only when the seat's guid
        // equals the player's. Its index is 0 for state 0 or for the player's own seat, and 1
        // otherwise.
        bool isSelfSeat = this.seatData != null && this.seatData.getGuid() == User.instance.str_guid;
        switch (this.seatData.getStat())
        {
            case 0:
            case 1:
                stateButton.gameObject.SetActive(true);
                break;
            case 2:
            case 3:
            case 4:
                if (isSelfSeat)
                {
                    stateButton.gameObject.SetActive(true);
                }
                else
                {
                    stateButton.gameObject.SetActive(false);
                }
                break;
        }
        stateButton.index = this.seatData.getStat() == 0 ? 0 : (isSelfSeat? 0:1);

        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        // The waiting overlay goes up before DoSeat is called with false.
        UIManager.instance.SetWaitingUIshow(true, 9000155);
        seatList.seatListData.DoSeat(seatData.getSeatid(), false);
    }

    public void OnPlayerInfoClick()
    {
        playerInfo.ShowPlayerInfo(seatData.getSeatid());
    }

    /// <summary>
    /// Hiding the panel also runs OnDisable, which removes Esc from the handler a second time.
    /// </summary>
    public void Esc()
    {
        gameObject.SetActive(false);
        HotKeyManager.Escmanger.Remove(Esc);
    }

    void OnDisable()
    {
        HotKeyManager.Escmanger.Remove(Esc);
    }

    void OnEnable()
    {
        HotKeyManager.Escmanger.Add(Esc);
    }
}
