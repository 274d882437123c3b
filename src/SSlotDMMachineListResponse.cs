using System.Collections.Generic;

/// <summary>
/// The part that every slot game's machine-list answer shares: the gain rates that the hall's
/// machines play at. Each game's answer (SDMFruitHallMachineListResponse, ...) adds its error
/// code, seat total and seats.
/// </summary>
public class SSlotDMMachineListResponse : IGainRateDatas
{
    private List<SGainRateData> gainRateDatas;

    public List<SGainRateData> getGainRateDatas()
    {
        return gainRateDatas;
    }

    public void setGainRateDatas(List<SGainRateData> gainRateDatas)
    {
        this.gainRateDatas = gainRateDatas;
    }
}
