// Stand-ins for the two analytics services: each event is written to the log; no server is called.
using UnityEngine;

public static class UnityAnalyticsIntegration
{
	public static void EventSendOne(string eventName, string key, object value)
	{
		Debug.Log("analytics " + eventName.Trim() + ": " + key.Trim() + " " + value);
	}
}

public static class PlaytomicManager
{
	static float timerStart;

	static void Send(string eventName)
	{
		Debug.Log("playtomic " + eventName);
	}

	public static void ClickAchievement() { Send("ClickAchievement"); }
	public static void ClickCredit() { Send("ClickCredit"); }
	public static void ClickSoundOnOff() { Send("ClickSoundOnOff"); }
	public static void ClickContinue() { Send("ClickContinue"); }
	public static void ClickPlayTutorail() { Send("ClickPlayTutorail"); }
	public static void ClickPlayMission1() { Send("ClickPlayMission1"); }
	public static void ClickPlayMission2() { Send("ClickPlayMission2"); }
	public static void ClickPlayMission3() { Send("ClickPlayMission3"); }
	public static void ClickPlayArena() { Send("ClickPlayArena"); }
	public static void ClickActiveComboLv2() { Send("ClickActiveComboLv2"); }

	public static void resetTimer()
	{
		timerStart = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Seconds since resetTimer.
	/// </summary>
	public static float getTimer()
	{
		return Time.realtimeSinceStartup - timerStart;
	}
}
