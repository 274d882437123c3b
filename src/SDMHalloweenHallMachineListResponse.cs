using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The Halloween hall's answer to the seat list: its seat total, the gain rates and the seats of
/// the pages asked for, each with the lights of its board (the seat history shows them).
/// </summary>
public class SDMHalloweenHallMachineListResponse : SSlotDMMachineListResponse, IErrorCode, IGetList, ITotalSeat
{
    public int errorCode;
    public int totalseat;
    public List<Slot3X3HalloweenSeatData> seatData;

    public int getErrorCode()
    {
        return errorCode;
    }

    public int getTotalseat()
    {
        return totalseat;
    }

    public IList GetList()
    {
        return seatData;
    }
}
