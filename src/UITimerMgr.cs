/*
 * Shows a millisecond time value as minutes and seconds in the timer label.
 */
using UnityEngine;
using System;
using System.Text;
 
public class UITimerMgr : GameUIBase
{
	public UILabel timerLabel;
	public double temptime;
	public double minute;
	public double seconds;
	StringBuilder timerText = new StringBuilder();
	
	public void SetTimerLabel (double timeVal)
	{
			timerLabel.text =  TimeCodeFormat(timeVal);
			
	}


	/// <summary>
	/// Example: 754000 ms gives 754 s, shown as "12:34". Whole hours are dropped, so 3725000 ms
	/// shows "02:05".
	/// </summary>
	public string TimeCodeFormat(double timecodevalue)
	{
		timerText.Remove(0, timerText.Length);
		temptime = Math.Truncate(timecodevalue *0.001f);
		minute = Math.Truncate(temptime % 3600 * (1f / 60f));
		seconds = temptime % 3600 % 60;

		timerText.AppendFormat("{0:00}:{1:00}", minute, seconds);
		return timerText.ToString();
	}


}
