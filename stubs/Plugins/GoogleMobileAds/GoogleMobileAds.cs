// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api): banner and interstitial ads
// of a plain ad network. A request loads at once (OnAdLoaded); showing logs one line, and an
// interstitial raises OnAdOpening then OnAdClosed, as when the player shuts the ad.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize Leaderboard = new AdSize("Leaderboard");
		internal readonly string name;

		AdSize(string name)
		{
			this.name = name;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("Ads: banner " + adUnitId + " made, " + adSize.name + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Ads: banner " + adUnitId + " loaded");
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			Debug.Log("Ads: banner " + adUnitId + " shown");
		}

		public void Hide()
		{
			Debug.Log("Ads: banner " + adUnitId + " hidden");
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Ads: interstitial " + adUnitId + " loaded");
			loaded = true;
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// An ad is shown once; the game loads the next one when this one closes.
		public void Show()
		{
			Debug.Log("Ads: interstitial " + adUnitId + " shown and closed");
			loaded = false;
			if (OnAdOpening != null)
				OnAdOpening(this, EventArgs.Empty);
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}
