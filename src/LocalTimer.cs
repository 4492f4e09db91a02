/*
 * Measures the time between a stored DateTime tick count and the moment Initialization runs. The
 * getters read that one snapshot, so Initialization must be called first and again to refresh it.
 */
using UnityEngine;

public class LocalTimer 
{
    System.DateTime mSavedTime;
    System.DateTime mCurrentTime;
    System.TimeSpan mTimeSpan;

    public LocalTimer()
    {
       
    }

    public void Initialization(long saveTime)
    {
        mSavedTime      = new System.DateTime(saveTime);
        mCurrentTime    = System.DateTime.Now;
        mTimeSpan       = mCurrentTime - mSavedTime;
    }

    public int GetHourInterval()
    {
        // Whole hours are truncated totals, while minutes and seconds are 0-59 components: 26h 5m
        // 30s reads as 26, 5 and 30.
        return (int)mTimeSpan.TotalHours;
    }

    public int GetMinInterval()
    {
        return mTimeSpan.Minutes;
    }

    public int GetSecInterval()
    {
        return mTimeSpan.Seconds;
    }

    public long GetTicksInterval()
    {
        return mTimeSpan.Ticks;
    }
}
