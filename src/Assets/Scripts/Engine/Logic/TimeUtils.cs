/*
 * Formats a TimeSpan as zero-padded hh:mm:ss, for example 1h 5m 9s as "01:05:09"; days are
 * dropped.
 */
using UnityEngine;
using System;

public class TimeUtils : MonoBehaviour {
	
	public static string FormatTimeSpanToHHMMSS(TimeSpan timeSpan){
		return string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
	}
}
