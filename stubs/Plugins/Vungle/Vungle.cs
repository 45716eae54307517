// Stand-in for the Vungle video-ad plug-in (the global static class Vungle): an ad is always ready,
// and playAd logs one line and plays it through at once, raising started, viewed (watched to the
// end) and ended, so the game's reward path runs.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static event Action onCachedAdAvailableEvent;

	public static void init(string androidAppId, string iosAppId, string winAppId)
	{
		Debug.Log("Vungle: init " + androidAppId);
	}

	public static void setLogEnable(bool enable)
	{
	}

	public static bool isAdvertAvailable()
	{
		return true;
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		Debug.Log("Vungle: playAd, incentivized " + incentivized);
		if (onAdStartedEvent != null)
			onAdStartedEvent();
		if (onAdViewedEvent != null)
			onAdViewedEvent(30, 30);
		if (onAdEndedEvent != null)
			onAdEndedEvent();
	}
}
