/*
 * Bridges Unity to ad methods on the Android activity. Each public method forwards one call to the
 * current activity object, and the Java side reports back through the string-parameter handlers
 * below, which retry banners, pause or resume music and pass video results to ModAds. Init must
 * run first, because only Init assigns jc, and the null checks in the other methods fetch the
 * activity again through jc.
 */
using UnityEngine;
using System.Collections;
using GameClient;
using UI;
namespace GameClient
{
	public class AndroidAdPlugin:MonoBehaviour
	{

		private AndroidJavaClass jc;
		
		private AndroidJavaObject jo;
		private AndroidJavaObject AdsManager = null;
		
		private IEnumerator bannerCoroutine;
		public void Init()
		{
			
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("Init", this.gameObject.name);
			
			
			
		}
		
		public void ShowBanner()
		{
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			
			jo.Call("ShowBanner");
			
		}
		
		public void HideBanner()
		{

			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			jo.Call("HideBanner");
			
		}
		
		public bool IsInterReady()
		{
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return jo.Call<bool>("IsInterReady");
		}
		
		public void CacheInter()
		{
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			jo.Call("CacheInter");
		}
		
		public void ShowInter()
		{
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			jo.Call("ShowInter");
			
		}
		
		public bool IsVideoReady()
		{
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return jo.Call<bool>("IsVideoReady");
		}
		public void CacheVideo()
		{
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			jo.Call("CacheVideo");
		}
		
		public void ShowVideo()
		{
			
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			jo.Call("ShowVideo");
			
		}
		
		void OnDestroy()
		{
			if(jo == null)
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			// DestoryAds is invoked as a static Java method, unlike the instance calls above.
			jo.CallStatic("DestoryAds");
		}
		
		/// <summary>
		/// Any pending retry is stopped before a new one starts, so repeated banner errors leave at
		/// most one retry waiting.
		/// </summary>
		void BannerShowError(string str)
		{
			
			BannerStopCoroutine();
			
			bannerCoroutine = ShowBannerDely();
			StartCoroutine(bannerCoroutine);
			
		}
		
		IEnumerator ShowBannerDely()
		{
			
			yield return new WaitForSeconds(5f);
			// The retry goes through ModAds rather than this plugin, so it passes ModAds'
			// initialisation check and its RemoveAds test.
			Client.ModAds.ShowBanner();
			
		}
		

		public void BannerStopCoroutine()
		{
			
			if(bannerCoroutine != null)
			{
				StopCoroutine(bannerCoroutine);
			}
		}
		
		void OnVideoPlayStart(string str)
		{
			Client.Instance.PauseBackGroundMusic();
		}
		/// <summary>
		/// A failed video resumes the music paused in OnVideoPlayStart and reports a cancel, so no
		/// coins are granted.
		/// </summary>
		void OnVidoPlayFail(string str)
		{
			Client.Instance.ResumeBackGroundMusic();
			Client.ModAds.VideoPlayCancel();
		}
		void OnVideoPlayFinish(string str)
		{
			Client.Instance.ResumeBackGroundMusic();
			Client.ModAds.VideoPlayFinish();
		}
	}
}
