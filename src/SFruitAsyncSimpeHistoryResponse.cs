/*
 * History reply that carries an error code and a FruitSeatInfo list. getHistorys and GetList both
 * return that list as IList, which gives history readers each seat's ISeatInfoHistory data.
 */
using System.Collections;
using System.Collections.Generic;
using UCSS;

public class SFruitAsyncSimpeHistoryResponse : IErrorCode,IGetList
{
	private int errorCode;
	private List<FruitSeatInfo> seatList;

	public int getErrorCode()
	{
		return errorCode;
	}

	public void setErrorCode(int errorCode)
	{
		this.errorCode = errorCode;
	}

	public List<FruitSeatInfo> getSeatList()
	{
		return seatList;
	}

	public void setSeatList(List<FruitSeatInfo> seatList)
	{
		this.seatList = seatList;
	}

    public IList getHistorys()
    {
        return seatList;
    }

    public IList GetList()
    {
        return seatList;
    }
}
