/// <summary>
/// The seat check that a game's zone answers after the zone switch, for the games that share it.
/// </summary>
public class SlotGameDoSeatVerifyRequest : SlotBasicGameMessageRequest
{
    public MessageTypeID getPlatformMessageType()
    {
        return MessageTypeID.C_SLOT_DOSEAT_VERIFY;
    }
}
