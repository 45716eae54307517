/*
 * Manages a bottom banner ad and an interstitial ad through Google Mobile Ads. InitData creates
 * the banner hidden, then requests both ads. If the banner fails to load, a flag is set and ModAds
 * is asked, through the Client singleton, to show another banner. When an interstitial opens,
 * background music pauses. When it closes, a fresh interstitial is requested and the music
 * resumes. The show, hide and availability calls dereference the ad objects directly, so InitData
 * must run first.
 */
using System;
using GameClient;
using GoogleMobileAds.Api;
using UnityEngine;
using Config;

namespace GameClient
{
    public class AdmobAds : MonoBehaviour
    {
        /// <summary>
        /// Ad unit identifiers passed to the banner and interstitial constructors; every new ad
        /// object loads from the matching one.
        /// </summary>
        private string adBanUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";
        private string adIntUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID";

        /// <summary>
        /// Created by InitBannerAds. ShowBanner, HideBanner and RequestBanner dereference it, so
        /// InitData must run before any of them.
        /// </summary>
        private BannerView bannerView;
        /// <summary>
        /// Null until RequestInterstitial first runs, and replaced on each later call.
        /// ShowInterStitial and HasCacheInterstitial read it without a null check.
        /// </summary>
        private InterstitialAd interstitial;

        /// <summary>
        /// Cleared by each InitData and set when the banner fails to load.
        /// </summary>
        private bool isFail = false;

        public void InitData()
        {
            isFail = false;
            // The banner must exist before RequestBanner loads into it, so creation comes first.
            InitBannerAds();
            RequestBanner();
            RequestInterstitial();
        }

        private void InitBannerAds()
        {
            AdSize adsize = AdSize.Banner;
            bool isLandScape = false;
            // A height/width ratio of 1.5 or more counts as portrait and gets Banner; anything
            // lower gets Leaderboard. A 1080x1920 portrait screen gives 1.78, so Banner. A
            // 1920x1080 screen gives 0.56, so Leaderboard. A 4:3 portrait screen gives 1.33, which
            // also gets Leaderboard.
            if (Screen.height * 1f / Screen.width * 1f >= 1.5f)
            {
                //竖屏
                isLandScape = false;
            }
            else
            {
                //横屏
                isLandScape = true;
            }

            if (isLandScape)
            {
                adsize = AdSize.Leaderboard;
            }
            else
            {
                adsize = AdSize.Banner;
            }

            // Create a banner at the bottom of the screen.
            bannerView = new BannerView(adBanUnitId, adsize, AdPosition.Bottom);
            // Register for ad events.
            bannerView.OnAdLoaded += this.HandleAdLoaded;
            bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
            bannerView.OnAdClosed += this.HandleAdClosed;

            // Starts hidden, so the banner appears only after ShowBanner, even once it has loaded.
            bannerView.Hide();
        }



        private void InitInterstitial()
        {
        }

        public void ShowInterStitial()
        {
            // Show the interstitial if it has loaded.
            if (interstitial.IsLoaded())
            {
                // When nothing has loaded yet this does nothing, and it does not start a new
                // request.
                interstitial.Show();
            }
        }

        public bool HasCacheInterstitial
        {
            get
            {
                // True only once the current interstitial has loaded. It turns false again after a
                // close, because the close swaps in a fresh, unloaded request.
                return interstitial.IsLoaded();
            }
        }

        public void ShowBanner()
        {

            bannerView.Show();
        }

        public void HideBanner()
        {
            bannerView.Hide();
        }

        #region 请求广告
        public void RequestBanner()
        {
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            // Load the banner with the request.
            bannerView.LoadAd(request);
        }

        public void RequestInterstitial()
        {
            // Clean up interstitial before using it
            if (interstitial != null)
            {
                // The previous ad is destroyed and dropped before a new one is built, so at most
                // one interstitial object is held and no handlers stay attached to an old one.
                interstitial.Destroy();
                interstitial = null;
            }
            // Create an interstitial.
            interstitial = new InterstitialAd(adIntUnitId);
            // Register for ad events.
            interstitial.OnAdLoaded += this.HandleInterAdLoaded;
            // Handlers are attached before LoadAd so that a quick load or failure still reaches
            // them.
            interstitial.OnAdOpening += this.HandleInterAdOpened;
            interstitial.OnAdFailedToLoad += this.HandleInterAdFailedToLoad;
            interstitial.OnAdClosed += this.HandleInterAdClosed;
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            // Load the interstitial with the request.
            interstitial.LoadAd(request);
        }

        #region 一些绑定事件

        #region Banner
        private void HandleAdLoaded(object sender, EventArgs args)
        {
        }

        private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            isFail = true;

            // A banner load failure hands over to ModAds through the Client singleton, which must
            // have finished its InitData by then.
            Client.ModAds.ShowOtherBanner();
        }

        private void HandleAdClosed(object sender, EventArgs args)
        {
        }

        private void HandleInterAdLoaded(object sender, EventArgs args)
        {
        }

        private void HandleInterAdOpened(object sender, EventArgs args)
        {
            // Music pauses as the full-screen ad opens; HandleInterAdClosed does the matching
            // resume.
            Client.Instance.PauseBackGroundMusic();

        }

        private void HandleInterAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
        }

        private void HandleInterAdClosed(object sender, EventArgs args)
        {
            // Each close requests the next interstitial right away, so one is loading or ready for
            // the next ShowInterStitial.
            RequestInterstitial();
            Client.Instance.ResumeBackGroundMusic();
        }
        #endregion
        #endregion
        #endregion
    }
}
