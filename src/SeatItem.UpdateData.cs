/// <summary>
/// Fills the cell from the seat at its index; a seat whose page has not arrived yet leaves the
/// cell without seat data.
/// </summary>
public partial class SeatItem
{
    void UpdateData()
    {
        ISeatInfo[] seats = seatList.seatListData.seats;
        seatInfo = seats == null ? null : seats[index];
        if (seatInfo == null)
        {
            textNum.text = string.Empty;
            return;
        }
        textNum.text = seatInfo.getMachineid().ToString();
        SetState(seatInfo.getGainRateID(), seatInfo.getStat(), seatInfo.IsGender());
    }
}
