/*
 * One repeating timer that TimerManager advances. update adds the elapsed time, calls the callback
 * with the stored object each time the total passes the duration, and returns true once the event
 * should be dropped.
 */
using UnityEngine;
using System;

/// <summary>
/// Timer event.
/// </summary>
public class TimerEvent
{
    public delegate void TimerEventDelegete(System.Object obj);
    bool isForceRemove;
    TimerEventDelegete timeUpCb;
    float timer;
    float eventDuration;
    bool needDelayFirst;

    int eventTimes;
    int nowTimes;
    System.Object obj;
    public TimerEvent( float duration, TimerEventDelegete cb,int looptimes,bool needDelay,System.Object paramsObj )
    {
        isForceRemove = false;
        nowTimes = 0;
        timer = 0;
        timeUpCb = cb;
        eventDuration = duration;
        eventTimes = looptimes;
        needDelayFirst = needDelay;
        obj = paramsObj;
    }

    public void forceRemove()
    {
        isForceRemove = true;
    }

    public  bool update( float deltaTime)
    {
        if (isForceRemove)
            return true;

        // With needDelayFirst false, the callback also fires on the first update before any time
        // passes; that extra call does not count toward eventTimes.
        if (!needDelayFirst)
        {
            if (timeUpCb != null)
                timeUpCb(obj);
            needDelayFirst = true;
        }

        timer += deltaTime;
        if( timer > eventDuration )
        {
            if (timeUpCb != null)
                timeUpCb(obj);

            timer = 0;
            // An eventTimes of zero or less repeats forever. With duration 1, eventTimes 2 and
            // steps of 0.4, the callback fires when the total reaches 1.2, the 0.2 overshoot is
            // lost in the reset, and the second firing returns true.
            if (eventTimes > 0)
            {
                nowTimes ++;
                if (nowTimes >= eventTimes)
                    return true;
            }
        }

        // Checked again because the callback may have called forceRemove.
        if (isForceRemove)
            return true;

        return false;
    }

}
