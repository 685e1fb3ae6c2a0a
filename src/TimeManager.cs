/*
 * Singleton that records when the free coin video can be watched again. It sets an end time
 * CC_Interface.Current.timeToWatchFree seconds from now, stores it under Watchedvideo in
 * DateTime.ToBinary form, and keeps the remaining whole seconds.
 */
using UnityEngine;
using System;

public class TimeManager : AMN_Singleton<TimeManager> {
	
	private DateTime unbiasedTimerEndTimestamp;
	private TimeSpan timeRemaining;
	private float countdowntime_Video;
	
	// Use this for initialization
	void Start () {
		
	}
	
	#region TIMER
	
	/// <summary>
	/// Reads a value written by WriteTimestamp; a missing key gives the default.
	/// </summary>
	private DateTime ReadTimestamp(string key, DateTime defaultValue)
	{
		long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
		if (temp == 0)
			return defaultValue;
		return DateTime.FromBinary(temp);
	}
	
	private void WriteTimestamp(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}
	
	public void CallTimeWatchVideoCoin() {
		unbiasedTimerEndTimestamp = UnbiasedTime.Instance.Now().AddSeconds(CC_Interface.Current.timeToWatchFree);
		timeRemaining = unbiasedTimerEndTimestamp - UnbiasedTime.Instance.Now();
		
		this.WriteTimestamp("Watchedvideo", unbiasedTimerEndTimestamp);
		
		countdowntime_Video = (int)timeRemaining.TotalSeconds;
	}
	
	#endregion
	
}
