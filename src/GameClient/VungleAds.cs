/*
 * Wraps the Vungle SDK for rewarded video. InitData sets up the SDK and subscribes the handlers; a
 * cached-ad event marks a video ready until the next ad starts, and the ended and viewed events
 * report back to ModAds.
 */
using UnityEngine;
using TorleLia.Data.Json;

namespace GameClient
{
	public class VungleAds : MonoBehaviour
	{
		private bool cache;
		public void InitData()
		{
			cache = false;
			Vungle.init("YOUR_VUNGLE_ANDROID_APP_ID","YOUR_VUNGLE_IOS_APP_ID","");
			
			// Vungle setup
			Vungle.onAdStartedEvent += onAdStartedEven;
			Vungle.onAdEndedEvent += onAdEndedEvent;
			Vungle.onAdViewedEvent += onAdViewedEvent;
			
			Vungle.onCachedAdAvailableEvent+=onAdCacheEvent;
		
			Vungle.setLogEnable(false);
		}
		
		public bool IsReady()
		{
			// Ready if a cache event arrived since the last ad started, or if the SDK reports an
			// ad available.
			return cache ||Vungle.isAdvertAvailable();
		}
		
		public void Show()
		{
			Vungle.playAd(false, "", 6);
		}
		
		void Start()
		{
			
		}
		
		public void onAdStartedEven()
		{
			cache=false;
			Client.Instance.PauseBackGroundMusic();
			
		}
		
		/// <summary>
		/// The reward is granted on the ended event; the viewed event, which carries watch times,
		/// only calls VideoPlayCancel.
		/// </summary>
		public void onAdEndedEvent()
		{
			Client.Instance.ResumeBackGroundMusic();
			Client.ModAds.VideoPlayFinish ();
			
		}
		
		public void onAdCacheEvent()
		{
			cache=true;
		}
		
		public void onAdViewedEvent(double timeWatched , double totalDuration)
		{
			Client.ModAds.VideoPlayCancel ();
		}
		
		
	}
}
