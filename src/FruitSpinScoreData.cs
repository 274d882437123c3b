/*
 * Holds one spin's scoring result as getter and setter pairs over counts, lists and nested
 * objects. The nesting runs both ways: freespin holds a FruitFreeSpinResult whose
 * FruitFeverGameList entries each carry another FruitSpinScoreData, so one spin's data can hold
 * one record per free round. Every reference field except score starts null until its setter runs,
 * so readers must check for null before use.
 */
using System.Collections.Generic;

public class FruitSpinScoreData
{
	/// <summary>
	/// Kept as a string starting at "0", in the same way as FruitFreeSpinResult's total score.
	/// </summary>
	private string score ="0";
	private int cherry;
	private int bell;
	private List<string> cherrylist;
	private List<string> belllist;
	/// <summary>
	/// An int here, whereas FruitMinJPInfo keeps its money as a string.
	/// </summary>
	private int minjpmoney;
	private int unfullCount;
	private List<int> symbol;
	private List<int> scoretype;
	private List<string> bingotype;
	private List<FruitGranuleInfo> granule;
	private List<FruitLineInfo> line;
	private FruitFreeSpinResult freespin;
	private FruiltFullInfo full;
	private FruitMinJPInfo minJP;

	public List<string> getCherrylist()
	{
		return cherrylist;
	}

	public void setCherrylist(List<string> cherrylist)
	{
		this.cherrylist = cherrylist;
	}

	public List<string> getBelllist()
	{
		return belllist;
	}

	public void setBelllist(List<string> belllist)
	{
		this.belllist = belllist;
	}

	public int getMinjpmoney()
	{
		return minjpmoney;
	}

	public void setMinjpmoney(int minjpmoney)
	{
		this.minjpmoney = minjpmoney;
	}

	public int getUnfullCount()
	{
		return unfullCount;
	}

	public void setUnfullCount(int unfullCount)
	{
		this.unfullCount = unfullCount;
	}

	public List<FruitGranuleInfo> getGranule()
	{
		return granule;
	}

	public void setGranule(List<FruitGranuleInfo> granule)
	{
		this.granule = granule;
	}

	public List<FruitLineInfo> getLine()
	{
		return line;
	}

	public void setLine(List<FruitLineInfo> line)
	{
		this.line = line;
	}

	public FruiltFullInfo getFull()
	{
		return full;
	}

	public void setFull(FruiltFullInfo full)
	{
		this.full = full;
	}

	public FruitMinJPInfo getMinJP()
	{
		return minJP;
	}

	public void setMinJP(FruitMinJPInfo minJP)
	{
		this.minJP = minJP;
	}

	public int getCherry()
	{
		return cherry;
	}

	public void setCherry(int cherry)
	{
		this.cherry = cherry;
	}

	public int getBell()
	{
		return bell;
	}

	public void setBell(int bell)
	{
		this.bell = bell;
	}

	public List<int> getScoretype()
	{
		return scoretype;
	}

	public void setScoretype(List<int> scoretype)
	{
		this.scoretype = scoretype;
	}

	public List<string> getBingotype()
	{
		return bingotype;
	}

	public void setBingotype(List<string> bingotype)
	{
		this.bingotype = bingotype;
	}

	public List<int> getSymbol()
	{
		return symbol;
	}

	public void setSymbol(List<int> symbol)
	{
		this.symbol = symbol;
	}

	public string getScore()
	{
		return score;
	}

	public void setScore(string score)
	{
		this.score = score;
	}

	public FruitFreeSpinResult getFreespin()
	{
		return freespin;
	}

	public void setFreespin(FruitFreeSpinResult freespin)
	{
		this.freespin = freespin;
	}
}
