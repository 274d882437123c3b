/// <summary>
/// Holds a single money amount as a string, found through FruitSpinScoreData's minJP.
/// </summary>
public class FruitMinJPInfo
{
	public string jpmoney;
}
