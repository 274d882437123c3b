/*
 * Single-spin result for the fruit slot: a score result, one history entry and one unopened count,
 * each returned to the history interface as a one-element list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SFruitSpinResponse : ISpinResponseHistory {
	private int errorCode;
    private FruitSpinScoreData result;
    private SimpleHistoryData history;
    private int unOpenAllSymbollist;

    public SFruitSpinResponse()
	{
        
    }

    public IList getHistory()
    {
        // A new one-element list is built on every call, so changing it does not touch this
        // object.
        return new List<SimpleHistoryData>() { history };
    }

    public List<int> getUnopen()
    {
        return new List<int>() { unOpenAllSymbollist};
    }

    public FruitSpinScoreData getResult()
	{
        if (result==null)
        {
            // A missing result is only logged, and null is still returned to the caller.
            DebugLog.Instance.AddLog("result==null");
            
        }
		return result;
	}

	public void setResult(FruitSpinScoreData result)
	{
		this.result = result;
	}

	public int getErrorCode()
	{
		return errorCode;
	}

	public void setErrorCode(int errorCode)
	{
		this.errorCode = errorCode;
	}
}
