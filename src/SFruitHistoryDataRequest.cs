/// <summary>
/// Request for the fruit slot's history data, adding nothing to its base.
/// </summary>
public class SFruitHistoryDataRequest : SlotBasicGameMessageRequest{
	public SFruitHistoryDataRequest()
	{
        
    }
}
