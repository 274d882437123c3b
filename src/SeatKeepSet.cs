using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the KeepSeat panel: shows a kept seat's id.
/// </summary>
public class SeatKeepSet : MonoBehaviour
{
    public Text seatText;

    public void Open(SimpleKeepData data)
    {
        gameObject.SetActive(true);
        seatText.text = data.seatid;
    }
}
