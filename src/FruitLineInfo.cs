/// <summary>
/// Plain data for one line result: symbol, line, score and key.
/// </summary>
public class FruitLineInfo
{
	public int symbol;
	public int line;
	public int socre;
	public string key;
}
