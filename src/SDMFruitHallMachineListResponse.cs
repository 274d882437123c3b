/*
 * Machine-list reply that carries an error code, a total seat count and the FruitSeatInfo list.
 * GetList returns the same list object as getSeatData, typed as IList, so code working through
 * IGetList can read this game's seats without knowing their type; the list is null until
 * setSeatData runs.
 */
using UCSS;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// staff class 2019/12/23 合併修改了 SSlotDMMachineListResponse
/// </summary>
public class SDMFruitHallMachineListResponse : SSlotDMMachineListResponse,IErrorCode,IGetList,ITotalSeat
{
	private int errorCode;
	private int totalseat;
	private List<FruitSeatInfo> seatData;
	
	private static long serialVersionUID = -5604901369371021654L;
	
	public int getErrorCode()
	{
		return errorCode;
	}
	
	public void setErrorCode(int errorCode)
	{
		this.errorCode = errorCode;
	}
	
	public int getTotalseat()
	{
		return totalseat;
	}
	
	public void setTotalseat(int totalseat)
	{
		this.totalseat = totalseat;
	}
	
	
	public List<FruitSeatInfo> getSeatData()
	{
		return seatData;
	}
	
	public void setSeatData(List<FruitSeatInfo> seatData)
	{
		this.seatData = seatData;
	}

    public IList GetList()
    {
        return seatData;
    }
}
