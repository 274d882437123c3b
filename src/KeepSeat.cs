using UnityEngine;

/// <summary>
/// The seat-list panel of the seats that the server keeps for the player. SeatList opens one
/// entry of keeps for each kept seat of the hall shown, at that seat's place in the kept list.
/// </summary>
public class KeepSeat : MonoBehaviour
{
    public SeatKeepSet[] keeps;
}
