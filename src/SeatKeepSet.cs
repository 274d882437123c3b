using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the KeepSeat panel: shows a kept seat's id, and a click sits back at that seat.
/// </summary>
public class SeatKeepSet : MonoBehaviour
{
    public Text seatText;
    public SeatList seatList;
    private SimpleKeepData data;

    public void Open(SimpleKeepData data)
    {
        this.data = data;
        gameObject.SetActive(true);
        seatText.text = data.seatid;
    }

    public void OnClick()
    {
        // The waiting overlay stays up until the reply to the seat request comes in, as the
        // history panel's sit button does.
        UIManager.instance.SetWaitingUIshow(true, 9000155);
        seatList.seatListData.DoSeat(data.seatid, false);
    }
}
