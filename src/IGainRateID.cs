/// <summary>
/// Pairs a getter and a setter for an integer gain rate id.
/// </summary>
public interface IGainRateID
{
	int getGainRateID();

	void setGainRateID(int gainRateID);
}
