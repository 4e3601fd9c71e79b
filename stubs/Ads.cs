// Stand-ins for the ad SDKs: Unity Ads (UnityEngine.Advertisements), Google Mobile Ads
// (GoogleMobileAds.Api), Chartboost (ChartboostSDK) and AlternateAdCall. No ad network is reached:
// a Unity ad is ready one real second after Initialize, the others load at once, and what each one
// does is written on the console through Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static double readyAt = double.PositiveInfinity;

		public static void Initialize(string gameId, bool testMode) => readyAt = Engine.realNow + 1;

		public static bool isReady() => Engine.realNow >= readyAt;

		public static void Show() => Debug.Log("Unity Ads: ad shown");
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public enum AdSize { Banner }

	public enum AdPosition { Top }

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request) => loaded = true;

		public bool IsLoaded() => loaded;

		/// <summary>Shows a loaded ad and uses it up.</summary>
		public void Show()
		{
			if (loaded)
				Debug.Log("AdMob: interstitial " + adUnitId + " shown");
			loaded = false;
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) => loaded = true;

		public void Show()
		{
			if (loaded)
				Debug.Log("AdMob: banner " + adUnitId + " shown at the " + position);
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		string loadedUnit;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loadedUnit = adUnitId;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loadedUnit != null;

		/// <summary>A loaded video is watched to its end, raising its events, and used up.</summary>
		public void Show()
		{
			if (loadedUnit == null)
				return;
			Debug.Log("AdMob: rewarded video " + loadedUnit + " shown");
			loadedUnit = null;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	/// <summary>Interstitials are cached per location and shown once.</summary>
	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location)
		{
			cached.Add(location);
			Debug.Log("Chartboost: interstitial cached");
		}

		public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

		public static void showInterstitial(CBLocation location)
		{
			if (cached.Remove(location))
				Debug.Log("Chartboost: interstitial shown");
		}
	}
}

public static class AlternateAdCall
{
	public static void CallInterstitialAd(string placement) => Debug.Log("AlternateAdCall: interstitial asked at " + placement);
}
