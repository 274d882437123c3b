/*
 * Plain history sample; FruitSeatInfo treats the last item of unfull as the current count and the
 * items before it as history.
 */
using System.Collections.Generic;


public class FruitSampleHistory
{
	public List<int> unfull;
	public int bellline;
	public int cherryline;
	public int allsymbol;
    public List<SimpleHistoryData> historylist;
}
