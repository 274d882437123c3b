/*
 * Plain data for one scoring entry: symbol, count, index list, line, score and key.
 */
using System.Collections.Generic;

public class FruitGranuleInfo
{
	public int symbol;
	public int count;
	public List<int> idx = new List<int> ();
	public int line;
	public int socre;
	public string key;
}
