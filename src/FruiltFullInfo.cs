/*
 * Data object held in FruitSpinScoreData's full field; its list and dictionary start empty rather
 * than null.
 */
using System.Collections.Generic;

public class FruiltFullInfo
{
	public string specKey;
	public int socre;
	public List<int> symbol = new List<int>();
	public Dictionary<string, int> types = new Dictionary<string, int> ();
}
