/*
 * A lazily created singleton that owns timer events keyed by increasing int ids and advances them
 * from update. New events wait in addList until the next update moves them into eventList, and
 * removals made while update is iterating are deferred through removeKeyList, so the Hashtable is
 * never changed during its own enumeration. The rest are helpers that convert between tick-based
 * longs, DateTime and display strings in LoginConfig.localTimeZone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

/// <summary>
/// Pairs a total count with a current count, both set in the constructor.
/// </summary>
class TimerData
{
    public int timerTotalTimes;
    public int timerCurrentTimes;
    public TimerData(int TotalTimes, int CurrentTimes)
    {
        timerTotalTimes = TotalTimes;
        timerCurrentTimes = CurrentTimes;
    }
}

/// <summary>
/// Timer manager.
/// </summary>
public class TimerManager
{

    static TimerManager mInstance;
    Hashtable eventList;
    List<int> removeKeyList;
    Hashtable addList;


    /// <summary>
    /// The last id handed out; ids start at 1 and are not reused.
    /// </summary>
    int flagIndex;

    /// <summary>
    /// True only while update walks eventList; removals made then go to removeKeyList instead of
    /// touching the table.
    /// </summary>
    bool isUpdating;

    static Dictionary<string, int> cdd;

    public static TimerManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TimerManager();
            }
            return mInstance;
        }
    }

    private TimerManager()
    {
        initital();
    }

    private void initital()
    {
        eventList = new Hashtable();
        removeKeyList = new List<int>();
        addList = new Hashtable();
        flagIndex = 0;
    }

    /// <summary>
    /// Looks only in eventList, so an id just returned by addEvent reads as absent until the next
    /// update.
    /// </summary>
    public bool checkEventExist(int index)
    {
        if (eventList.ContainsKey(index))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The defaults give an endless timer (looptimes -1) whose first call waits a full duration;
    /// the event does not tick until the next update.
    /// </summary>
    public int addEvent(float duration, TimerEvent.TimerEventDelegete cb,int looptimes=-1, bool needDelay = true,System.Object paramsObj=null )
    {
        TimerEvent e = new TimerEvent(duration, cb,looptimes,needDelay,paramsObj);
        flagIndex++;
        addList.Add(flagIndex, e);
        return flagIndex;
    }

    public void removeEvent(int index)
    {
        // An event still waiting in addList is simply dropped. A live one is first marked
        // force-removed, so if update has not reached it yet this pass, its update returns true
        // without calling back.
        if (addList.ContainsKey(index))
        {
            addList.Remove(index);
            return;
        }
        if (!checkEventExist(index))
        {
            return;
        }
        TimerEvent e = eventList[index] as TimerEvent;
        e.forceRemove();
        if (isUpdating)
            removeKeyList.Add(index);
        else
            eventList.Remove(index);
    }

    /// <summary>
    /// Applies the removeEvent rules to every pending and live id at once.
    /// </summary>
    public void removeAllEvent()
    {
        addList.Clear();
        foreach (TimerEvent e in eventList.Values)
        {
            e.forceRemove();
        }
        if (isUpdating)
        {
            foreach (int key in eventList.Keys)
                removeKeyList.Add(key);
        }
        else
            eventList.Clear();
    }

    public void update(float deltaTime)
    {
        if (addList != null)
        {
            // Pending events join eventList here, so ones added from callbacks during the previous
            // pass start ticking now.
            foreach (DictionaryEntry e in addList)
            {
                TimerEvent temp = e.Value as TimerEvent;
                if (temp != null)
                {
                    eventList.Add((int)e.Key, temp);
                }
            }
            addList.Clear();
        }

        if (eventList != null&&removeKeyList!=null)
        {
            isUpdating = true;
            //记录需要删除的时间ID
            foreach (DictionaryEntry e in eventList)
            {
                TimerEvent temp = e.Value as TimerEvent;
                // A callback here may call addEvent or removeEvent; neither changes eventList,
                // which would break this enumeration.
                if (temp.update(deltaTime))
                {
                    removeKeyList.Add((int)e.Key);
                }
            }

            isUpdating = false;

            //根据ID进行时间删除
            for (int i = 0; i < removeKeyList.Count; i++)
            {
                int Id = removeKeyList[i];
                eventList.Remove(Id);
            }
            // Cleared so that ids removed in this pass are not removed again next time.
            removeKeyList.Clear();
        }
        
    }

    #region time tools

    /// <summary>
    /// unit is ticks per step, 10000 by default, so time counts milliseconds since the Unix epoch:
    /// time 1500 gives 15,000,000 ticks, 1.5 seconds past it, before timezoneOffset is added.
    /// </summary>
    public DateTime transDateTime(long time, TimeSpan timezoneOffset, int unit = 10000)
    {
        long lTime = time * unit + new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks;

        return new DateTime(lTime).Add(timezoneOffset);
    }


    /// <summary>
    /// DateTime To Long
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public long transLongTime(DateTime time, TimeSpan timezoneOffset, int unit = 10000)
    {
        DateTime ConvertDate_OrigEntry = new DateTime(1970, 1, 1, 0, 0, 0).Add(timezoneOffset);

        // The inverse of transDateTime: subtracts the offset-shifted epoch and divides by unit,
        // truncating any remainder, so a time 1.5 s past that point returns 1500 with the default
        // unit.
        return ((time.Ticks - ConvertDate_OrigEntry.Ticks) / unit);
    }


    //short
    public string TransStringTimeShort(long time, int unit = 10000)
    {
        string returnStr = string.Empty;

        // Produces zero-padded HH:mm, so 9:05 becomes 09:05.
        DateTime returnTime = transDateTime(time, LoginConfig.localTimeZone, unit);

		 string sHour = string.Format("{0:00}", returnTime.Hour);
        string sMinute = string.Format("{0:00}", returnTime.Minute);

        returnStr = string.Format(sHour + ":" + sMinute);

        return returnStr;
    }



    public string TransStringTime(long time, int unit = 10000)
    {
        string returnStr = string.Empty;

        // Same as TransStringTimeShort with seconds added, as HH:mm:ss.
        DateTime returnTime = transDateTime(time, LoginConfig.localTimeZone, unit);

        string sHour = string.Format("{0:00}", returnTime.Hour);
        string sMinute = string.Format("{0:00}", returnTime.Minute);
        string sSecond = string.Format("{0:00}", returnTime.Second);

        returnStr = string.Format(sHour + ":" + sMinute + ":" + sSecond);

        return returnStr;
    }
    public string TransStringTimeTotal(long time,int unit=10000)
    {
        string returnStr = string.Empty;

        DateTime returnTime = transDateTime(time, LoginConfig.localTimeZone, unit);

        string sYear = returnTime.Year.ToString();
        string sMonth = string.Format("{0:00}", returnTime.Month);
        string sDay = string.Format("{0:00}", returnTime.Day);
        string sHour = string.Format("{0:00}", returnTime.Hour);
        string sMinute = string.Format("{0:00}", returnTime.Minute);
        string sSecond = string.Format("{0:00}", returnTime.Second);

        // The year is left unpadded and every other field uses two digits, joined as
        // year/MM/dd-HH:mm:ss.
        returnStr = string.Format(sYear + "/" + sMonth + "/" + sDay + "-" + sHour + ":" + sMinute + ":" + sSecond);

        return returnStr;
    }

    public string GetWeekStr(System.DateTime dTime)
    {
        // Maps the weekday name to a string table entry; any other name falls to the default id.
        switch (dTime.DayOfWeek.ToString())
        {
            case "Monday":
                return StringTable_AMFConfig.instance.GetString(60200267);
            case "Tuesday":
                return StringTable_AMFConfig.instance.GetString(60200268);
            case "Wednesday":
                return StringTable_AMFConfig.instance.GetString(60200269);
            case "Thursday":
                return StringTable_AMFConfig.instance.GetString(60200270);
            case "Friday":
                return StringTable_AMFConfig.instance.GetString(60200271);
            case "Saturday":
                return StringTable_AMFConfig.instance.GetString(60200272);
            case "Sunday":
                return StringTable_AMFConfig.instance.GetString(60200273);
            default:
                return StringTable_AMFConfig.instance.GetString(60200274);
        }
    }

    public bool CheckDateTimeCrossDay(System.DateTime firstTime, System.DateTime secondTime)
    {
        // Compares calendar fields only, so 23:59 and 00:01 the next day count as a crossing,
        // while two times on the same date do not, however far apart.
        if (firstTime.Year != secondTime.Year || firstTime.Month != secondTime.Month || firstTime.Day != secondTime.Day)
            return true;
        else
            return false;
    }


    #endregion
}
