/*
 * Plain seat-history data plus two public, writable static settings.
 */
using System.Collections.Generic;

public class FruitHistoryRecorder
{
	public string evetDate;
	public int bellline;
	public int cherryline;
	public int allsymbol;
	public List<int> unOpenAllSymbollist = new List<int>();
	/// <summary>
	/// The time part is literal text, so any DateTime formats as that day at 00:00:00.
	/// </summary>
	public static string HISTORY_TIME_FORMAT = "yyyy/MM/dd 00:00:00";
	public static int HISTORY_MAX_COUNT = 7;
	public List<SimpleHistoryData> historylist = new List<SimpleHistoryData>();
}
