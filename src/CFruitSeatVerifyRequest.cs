/*
 * Declares no members of its own, so its type alone sets it apart from
 * SlotBasicGameMessageRequest.
 */
using UCSS;

public class CFruitSeatVerifyRequest : SlotBasicGameMessageRequest
{
}
