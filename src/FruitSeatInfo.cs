/*
 * Seat entry used by machine-list and history replies and exposed through ISeatInfo and
 * ISeatInfoHistory. The history views read sampledata.unfull: its last item is the current count,
 * and the items before it, reversed so the newest comes first, are the history. The Copy methods
 * take either seat fields or the unfull list from another seat or history object.
 */
using System.Collections.Generic;
using Dot.Movable.EventListener;


/// <summary>
/// staff class 繼承 seat at 20171108 2019/12/23 修改為顯示 下列ISeatInfo, ISeatInfoHistory 而原本[UCSS.Tag("SSlotDMFruitSeatStatUpdateResponse")]則遷移到 SDMFruitHallMachineListResponse
/// </summary>
public class FruitSeatInfo:ISeatInfo,ISeatInfoHistory
{
	public string seatid;
	public int stat;
	public int machineid;
	public int gainRateID;
	public string gainRate;
	public string playerGUID;
	public string nickname;
	public bool gender;
	/// <summary>
	/// Null until setSampledata is called; getUnopenlist and Copy(ISeatInfoHistory) read through it
	/// without checking.
	/// </summary>
	private FruitSampleHistory sampledata;

	public FruitSampleHistory getSampledata()
	{
		return sampledata;
	}

	public void setSampledata(FruitSampleHistory sampledata)
	{
		this.sampledata = sampledata;
	}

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
		throw new System.NotImplementedException ();
    }

    public string getHall()
    {
		throw new System.NotImplementedException ();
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
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Copies the guid, machine, nickname, seat and stat; gainRate, gainRateID, gender and
    /// sampledata keep their current values.
    /// </summary>
    public void Copy(ISeatInfo seatInfo)
    {
        playerGUID = seatInfo.getGuid();
        machineid = seatInfo.getMachineid();
        nickname = seatInfo.getNickname();
        seatid = seatInfo.getSeatid();
        stat = seatInfo.getStat();
    }

    public List<int> getUnopenlist()
    {
        return sampledata.unfull;
    }

    /// <summary>
    /// For example, unfull [3, 5, 2] gives 2, while an empty or null list gives 0.
    /// </summary>
    int ISeatInfoHistory.GetUnbonusCount()
    {
        if (getUnopenlist() == null)
            return 0;
        if (getUnopenlist().Count - 1 < 0)
            return 0;
        return getUnopenlist()[getUnopenlist().Count - 1];
    }

    /// <summary>
    /// For example, unfull [3, 5, 2] drops its last item and reverses the rest, giving [5, 3]. The
    /// list is copied first, so the source is not changed.
    /// </summary>
    List<int> ISeatInfoHistory.GetHistorysCount()
    {
        List<int> list = getUnopenlist() == null ? new List<int>() : new List<int>(getUnopenlist());
        if (list.Count > 0)
            list.RemoveAt(list.Count - 1);

        List<int> relist = new List<int>();
        for (int i = list.Count - 1; i >= 0; i--) {
            relist.Add(list[i]);
        }
        return relist;
    }

    /// <summary>
    /// Stores whatever list the history returns; sampledata must already be set.
    /// </summary>
    public void Copy(ISeatInfoHistory history)
    {
        sampledata.unfull = history.getUnopenlist();
    }
    public int getGainRateID()
    {
        return gainRateID;
    }
}
