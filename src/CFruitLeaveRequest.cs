/*
 * Leave-seat request whose keep flag DoSeatManager.LeaveSeat sets through IIsKeep.
 */
using UCSS;

public class CFruitLeaveRequest : SlotBasicGameMessageRequest,IIsKeep
{
	public bool iskeep;
	public bool Iskeep()
	{
		return iskeep;
	}
	public void setIskeep(bool iskeep)
	{
		this.iskeep = iskeep;
	}
}
