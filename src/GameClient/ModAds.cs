/*
 * Coordinates the game's ads. InitData starts a coroutine that loads stored rates and counts,
 * finds or adds the AdMob, config and Vungle components, and only then sets AdsInitOver, which
 * most public methods check first. Interstitials are thinned by a call counter, banners go to
 * AdMob and rewarded videos go to Vungle, whose completion calls back into VideoPlayFinish to
 * grant coins and log analytics.
 */
using System;
using System.Collections;
using UnityEngine;
using GameClient;

namespace GameClient
{
	public class ModAds : BaseModule
	{
		private ChartboostAds chartboostAds;	
		private AdmobAds admobAds;	
		private VungleAds vungleAds;
		private ConfigAds configAds;

		

		private int interCount;
		private float admobInterRate;
		private float admobBanRate;
		private float vungleVideoRate;
		private int count;
		[HideInInspector]
		public bool isShowBanner;

		[HideInInspector]
		public bool AdsInitOver;

		public override void  InitData ()
		{

			AdsInitOver = false;
			
			StartCoroutine (InitAds ());
		}

		IEnumerator InitAds()
		{

			// Waits one frame before reading settings and wiring components; until the coroutine
			// finishes, AdsInitOver stays false.
			yield return 0;
			isShowBanner = false;
			
			// These defaults apply only when nothing is stored: an interstitial on every 2nd
			// request, banner rate 1, interstitial rate 0 and video rate 1.
			interCount = CommonUtil.GetInt("interCount",2);

			admobBanRate = CommonUtil.GetFloat ("admobBanRate", 1f);
			
			admobInterRate = CommonUtil.GetFloat("admobInterRate", 0f);

			vungleVideoRate = CommonUtil.GetFloat("vungleVideoRate",1f);
			
			admobAds = GetComponent<AdmobAds>();
			
			if(admobAds == null)
			{
				admobAds = gameObject.AddComponent<AdmobAds>();
				
			}
			admobAds.InitData();
			
			// ConfigAds is also searched for on child objects, whereas the other two components
			// are looked up only on this object.
			configAds = GetComponentInChildren<ConfigAds>();
			
			if(configAds == null)
			{
				configAds = gameObject.AddComponent<ConfigAds>();
				
			}

			vungleAds = GetComponent<VungleAds>();
			if (vungleAds==null)
			{
				vungleAds=gameObject.AddComponent<VungleAds>();
			}
			vungleAds.InitData();
			AdsInitOver = true;
		}
		public void ShowInterStitial()
		{
			if (!AdsInitOver) {
				return;
			}
			// The counter advances on every call after initialisation, whether an ad is shown or
			// not. With InterCount 2, calls 1 and 3 return here and calls 2 and 4 go on; an
			// InterCount of 0 makes the modulo throw DivideByZeroException.
			count++;
			if (count %interCount != 0) {
				return;
			}
			ShowInterStitialNoLimit();
		}
		
		void ShowInterStitialNoLimit()
		{
			float a = UnityEngine.Random.Range(0f, 1f);

			// When AdMob has no cached interstitial, the request is dropped.
			if(admobAds.HasCacheInterstitial)
			{
				admobAds.ShowInterStitial();
				
			}
		}
		
		public void ShowBanner()
		{
			if(!AdsInitOver)
			{
				return;
			}
			// The flag is set even when ads are removed; ShowOtherBanner reads it.
			isShowBanner = true;
			if(!RemoveAds)
			{
				admobAds.ShowBanner();
				
			}
			else
			{
				HideBanner();
			}
		}
		
		public void ShowAdmobBanner()
		{
			if(!RemoveAds)
			{
				admobAds.ShowBanner();
				
			}
			
		}

		public void HideBanner()
		{
			if(!AdsInitOver)
			{
				return;
			}
			isShowBanner = false;


			admobAds.HideBanner();			

			HideOtherBanner();
		}
		
		public void ShowOtherBanner()
		{
			if(!AdsInitOver)
			{
				return;
			}
			if(!isShowBanner || RemoveAds){
				return;
			}
		}

		public void HideOtherBanner()
		{
			if(!AdsInitOver)
			{
				return;
			}
		}

		public void ShowVideo()
		{
			if(!AdsInitOver)
			{
				return;
			}

			float a = UnityEngine.Random.Range(0f, 1f);
			if(vungleAds.IsReady())
			{
				vungleAds.Show();
				
			}
		}

		public bool IsVideoReady()
		{
			if(!AdsInitOver)
			{
				return false;
			}
			return vungleAds.IsReady();
		}

		/// <summary>
		/// Grants 1000 coins when no game mode is active and 1600 during a game. The amount is
		/// stored in UIInfo.chargeAwardCount before the reward tip is shown.
		/// </summary>
		public void VideoPlayFinish()
		{
			if(Client.ModGame.GameMode == GAMEMODE.NONE)
			{

				int count = System.Convert.ToInt32("1000");
				Client.ModPlayer.CoinNum += count;
				UI.UIInfo.chargeAwardCount = count;
				UI.TipRootController.instance.ShowTip(UI.TipType.Reward);
				Client.ModPlugin.AnalyticsManager.OnReward(count, "主界面视频奖励");
				// The order id is IAP_Suffix plus the network timestamp. It is kept on the
				// analytics manager so the charge request and the success event that follow share
				// it.
				Client.ModPlugin.AnalyticsManager.RewardOrder = AnalyticsEventId.IAP_Suffix + Client.ModNetWork.GetTimeStamp().ToString();
				Client.ModPlugin.AnalyticsManager.OnChargeRequst(Client.ModPlugin.AnalyticsManager.RewardOrder,AnalyticsEventId.IAP_WatchVideo_MainMenu,0,AnalyticsEventId.IAP_CurrencyType,count,"XiaoXi");
				Client.ModPlugin.AnalyticsManager.OnChargeSuccess(Client.ModPlugin.AnalyticsManager.RewardOrder);
			}
			else
			{
				int count = System.Convert.ToInt32("1600");
				Client.ModPlayer.CoinNum += count;
				UI.UIInfo.chargeAwardCount = count;
				UI.TipRootController.instance.ShowTip(UI.TipType.Reward);
				Client.ModPlugin.AnalyticsManager.OnReward(count, "游戏界面视频奖励");
				Client.ModPlugin.AnalyticsManager.RewardOrder = AnalyticsEventId.IAP_Suffix + Client.ModNetWork.GetTimeStamp().ToString();
				Client.ModPlugin.AnalyticsManager.OnChargeRequst(Client.ModPlugin.AnalyticsManager.RewardOrder,AnalyticsEventId.IAP_WatchVideo_Game,0,AnalyticsEventId.IAP_CurrencyType,count,"XiaoXi");
				Client.ModPlugin.AnalyticsManager.OnChargeSuccess(Client.ModPlugin.AnalyticsManager.RewardOrder);
			}
		}
		public void VideoPlayCancel()
		{
			
		}
		/// <summary>
		/// 确认是否去除所有广告
		/// </summary>
		/// <value><c>true</c> if remove admob; otherwise, <c>false</c>.</value>
		public bool RemoveAds
		{
			get
			{
				// The getter returns false whatever is stored, so ShowBanner and ShowAdmobBanner
				// never take the removed-ads path.
				return false;
			}
			set
			{
				// The setter compares the value with the stored "aiPlayFor" flag and writes only
				// when the new value is true, so it can set the stored flag but never clear it.
				bool removeAds = CommonUtil.GetBool ("aiPlayFor", false);

				if (removeAds == value) {
					return;
				}

				removeAds = value;
				if(removeAds)
				{
					CommonUtil.SetBool ("aiPlayFor", removeAds);
				}
			}
		}


		public ConfigAds ConfigAds
		{
			get
			{
				return configAds;
			}
		}


		public int InterCount
		{
			get
			{
				return interCount;
			}
			set
			{
				// Each setter skips unchanged values and otherwise persists the new one under the
				// key that InitAds reads at startup.
				if(interCount == value)
				{
					return;
				}
				interCount = value;
				CommonUtil.SetInt("interCount",interCount);
			}
		}

		public float AdmobBanRate
		{
			get
			{
				return admobBanRate;
			}
			set
			{
				if(admobBanRate == value)
				{
					return;
				}
				admobBanRate = value;
				CommonUtil.SetFloat("admobBanRate",admobBanRate);
			}
		}

		public float AdmobInterRate
		{
			get
			{
				return admobInterRate;
			}
			set
			{
				if(admobInterRate == value)
				{
					return;
				}
				admobInterRate = value;
				CommonUtil.SetFloat("admobInterRate",admobInterRate);
			}
		}

		public float VungleVideoRate
		{
			get
			{
				return vungleVideoRate;
			}
			set
			{
				if(vungleVideoRate == value)
				{
					return;
				}
				vungleVideoRate = value;
				CommonUtil.SetFloat("vungleVideoRate",vungleVideoRate);
			}
		}



		public void ResetRemoveAds()
		{
			RemoveAds = false;
		}
	}

}
