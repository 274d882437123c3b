/*
 * FruitFreeSpinResult keeps a total score, a count, a multiplier and a list of FruitFeverGameList
 * entries, each of which pairs a symbol list with its own FruitSpinScoreData.
 */
using System.Collections.Generic;

public class FruitFeverGameList
{
	public List<int> symbol;
	public FruitSpinScoreData scoredata;
}

public class FruitFreeSpinResult
{
	/// <summary>
	/// Kept as a string and starts at "0", so the total reads as zero until the server sets it.
	/// </summary>
	private string totalscore = "0";
	private int count;
	private int mul;
	/// <summary>
	/// Null until setSpinlist is called.
	/// </summary>
	private List<FruitFeverGameList> spinlist;

	public string getTotalscore()
	{
		return totalscore;
	}

	public void setTotalscore(string totalscore)
	{
		this.totalscore = totalscore;
	}

	public int getCount()
	{
		return count;
	}

	public void setCount(int count)
	{
		this.count = count;
	}

	public int getMul()
	{
		return mul;
	}

	public void setMul(int mul)
	{
		this.mul = mul;
	}

	public List<FruitFeverGameList> getSpinlist()
	{
		return spinlist;
	}

	public void setSpinlist(List<FruitFeverGameList> feverlist)
	{
		this.spinlist = feverlist;
	}
}
