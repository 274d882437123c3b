/*
 * Carries the seat-entry request's quick-entry flag and gain-rate ID. DoSeatManager sets the
 * gain-rate ID through IGainRateID before it sends a request type like this one.
 */
using UCSS;

public class CDMFruitDoSeatRequest : SlotBasicDMMessageRequest, IQuickEnterSeat,IGainRateID
{
	private int gainRateID;
	private bool quickEnterSeat;

	/*** 是否直接進機台 ***/
	public bool isQuickEnterSeat()
	{
		return quickEnterSeat;
	}

	public void setQuickEnterSeat(bool quickEnterSeat)
	{
		this.quickEnterSeat = quickEnterSeat;
	}

	public int getGainRateID()
	{
		return gainRateID;
	}

	public void setGainRateID(int gainRateID)
	{
		this.gainRateID = gainRateID;
	}
}
