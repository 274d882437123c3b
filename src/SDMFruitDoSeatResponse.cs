/*
 * Seat-entry reply for this game. DoSeatManager.DoSeat reads it as ISDMGameNameDoSeatResponse,
 * checks its error code through MessageErrorCodeManager, and passes getTargeModuleID to ChangeZone
 * as the module to switch to. The seat ID and machine ID travel with it.
 */
using UCSS;

/// <summary>
/// staff class 繼承 slot ，20171110起不會再重導至大廳了，reconnect 只接受MessageErrorCodeManager.instance.CheckReturnSucess(slotGameDoSeatResponse.getErrorCode().ToString());
/// </summary>
public class SDMFruitDoSeatResponse : ISDMGameNameDoSeatResponse,IErrorCode
{
	private int errorCode;
    private string targeModuleID;
    private string seatID;
	private int machineid;

	private static long serialVersionUID = 3321940003377348038L;

	public int getErrorCode()
	{
		return errorCode;
	}

	public void setErrorCode(int errorCode)
	{
		this.errorCode = errorCode;
	}

    public string getTargeModuleID()
    {
        return targeModuleID;
    }

    public void setTargeModuleID(string targeModuleID)
    {
        this.targeModuleID = targeModuleID;
    }

    public string getSeatID()
    {
        return seatID;
    }

    public void setSeatID(string seatID)
    {
        this.seatID = seatID;
    }

	public int getMachineid()
	{
		return machineid;
	}

	public void setMachineid(int machineid)
	{
		this.machineid = machineid;
	}
}
