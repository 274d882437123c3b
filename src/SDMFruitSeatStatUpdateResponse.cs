/*
 * Seat-status reply that holds a game name, an error code and a FruitSeatInfo list. getSeatData,
 * GetSeats and GetList all return that same list as IList.
 */
using System.Collections;
using System.Collections.Generic;
using UCSS;
/// <summary>
/// staff class 2019/12/23 礙於SlotwebApi會有衝突也將移除
/// </summary>
public class SDMFruitSeatStatUpdateResponse : IGetList,IErrorCode
{
	private string gameName;
	private List<FruitSeatInfo> data;
	private int errorCode;
	
	public List<FruitSeatInfo> getData() {
		return data;
	}
	
	
	public void setData(List<FruitSeatInfo> data) {
		this.data = data;
	}
	
	
	public int getErrorCode() {
		return errorCode;
	}
	
	
	public void setErrorCode(int errorCode) {
		this.errorCode = errorCode;
	}

	public string getGameName() {
        return gameName;
    }

	
	public void setGameName(string gameName) {
		this.gameName = gameName;
	}

    public IList getSeatData()
    {
        return data;
    }

    /// <summary>
    /// Returns 120 whatever the list holds; it does not count the entries in data.
    /// </summary>
    public int getTotalseat()
    {
        return 120;
    }

    public IList GetSeats()
    {
        return data;
    }

    public IList GetList()
    {
        return data;
    }
}
