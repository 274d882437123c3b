using System.Collections.Generic;

/// <summary>
/// One seat of an MGDH hall as the seat list shows it: the table, who sits there and in what state
/// (0 free, 1 taken, 2 and 3 kept, 4 flagged), and the rounds between its bonuses. The SGJS and
/// Halloween seats have the same shape.
/// </summary>
public class MGDHSeatData : ISeatInfo, ISeatInfoHistory
{
    public string seatid;
    public string hall;
    public int stat;
    public int machineid;
    public int gainRateID;
    public string playerGUID;
    public string nickname;
    public bool gender;
    public bool partner;
    public bool verify;

    /// <summary>
    /// The spins between the past bonuses, oldest first; the last entry is the count since the
    /// latest bonus.
    /// </summary>
    public List<int> unopenlist = new List<int>();

    public bool IsGender()
    {
        return gender;
    }

    public string getNickname()
    {
        return nickname;
    }

    public bool IsPartner()
    {
        return partner;
    }

    public string getHall()
    {
        return hall;
    }

    public string getSeatid()
    {
        return seatid;
    }

    public string getGuid()
    {
        return playerGUID;
    }

    public int getStat()
    {
        return stat;
    }

    public int getMachineid()
    {
        return machineid;
    }

    public bool IsVerify()
    {
        return verify;
    }

    public int getGainRateID()
    {
        return gainRateID;
    }

    /// <summary>
    /// A seat update brings the player at the seat and its state; the gain rate and the history
    /// stay.
    /// </summary>
    public void Copy(ISeatInfo seatInfo)
    {
        playerGUID = seatInfo.getGuid();
        machineid = seatInfo.getMachineid();
        nickname = seatInfo.getNickname();
        seatid = seatInfo.getSeatid();
        stat = seatInfo.getStat();
        gender = seatInfo.IsGender();
    }

    public List<int> getUnopenlist()
    {
        return unopenlist;
    }

    /// <summary>
    /// The spins since the latest bonus, 0 with no history.
    /// </summary>
    public int GetUnbonusCount()
    {
        if (unopenlist == null || unopenlist.Count == 0)
            return 0;
        return unopenlist[unopenlist.Count - 1];
    }

    /// <summary>
    /// The spins between the past bonuses, newest first: [3, 5, 9] gives [5, 3].
    /// </summary>
    public List<int> GetHistorysCount()
    {
        List<int> historys = new List<int>();
        if (unopenlist == null)
            return historys;
        for (int i = unopenlist.Count - 2; i >= 0; i--)
        {
            historys.Add(unopenlist[i]);
        }
        return historys;
    }

    public void Copy(ISeatInfoHistory history)
    {
        unopenlist = history.getUnopenlist() == null ? null : new List<int>(history.getUnopenlist());
    }
}
