/*
 * Wraps Google Mobile Ads: an interstitial requested in Start and requested again after each show,
 * a top banner, and a rewarded video whose reward adds 200 to the totalcoins PlayerPrefs value.
 * The ad objects are held in static fields, so every adsmanager instance, in any scene, shares
 * them. loadinit needs RequestInterstitial to have run first, banner needs RequestBanner, and
 * Rewardvideoadd needs RequestRewardBasedVideo. When no interstitial is loaded, loadinit hands off
 * to AlternateAdCall with the AdFail tag.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

	public class adsmanager : MonoBehaviour
	{


		void Start ()
		{
		RequestInterstitial ();

		}







	/// <summary>
	/// Shared by all instances; each Start, e.g. in a newly loaded scene, replaces it with a fresh
	/// request.
	/// </summary>
	private static InterstitialAd interstitial; 
	private static BannerView bannerView;
	public void RequestBanner()
		{
			string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		
			// Create a 320x50 banner at the top of the screen.
			bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		


			// banner
			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();
			// Load the banner with the request.
				bannerView.LoadAd(request);
		}






	private static RewardBasedVideoAd  rewardBasedVideo;
	private static bool rewardHandlersRegistered;
	 
		public void RequestInterstitial()
		{


		Debug.Log("requestinit");
		string adUnitIdint = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitIdint);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
			interstitial.LoadAd(request);

		}

	public void loadinit()
	{
		
		// Expects Start to have created the interstitial already.
		if (interstitial.IsLoaded()) {
			interstitial.Show ();
			// An interstitial is shown only once, so a new one is requested straight after
			// showing, ready for the next pause.
			RequestInterstitial();
		}

		else
		{
			AlternateAdCall.CallInterstitialAd("AdFail");

		}


	}

	public void banner()
    {
		// Works only after RequestBanner has created bannerView.
		bannerView.Show ();
	}


	public void RequestRewardBasedVideo()
		{

		string adUnitIdrew = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";



		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// The singleton outlives scenes, so its handlers are registered once a run; registering on
		// every request would pay several times for one view.
		if (!rewardHandlersRegistered) {
			rewardHandlersRegistered = true;
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
		}

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adUnitIdrew);
		}

	/// <summary>
	/// Nothing here loads another video after a show, so RequestRewardBasedVideo must run again
	/// before the next one.
	/// </summary>
	public void Rewardvideoadd()
	{
		if (rewardBasedVideo.IsLoaded()) 
		{
			rewardBasedVideo.Show();
		}
			else
			{  
				print("Reward based video ad is not ready yet.");
			}
	}


		public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
		{
			print("HandleRewardBasedVideoLoaded event received.");
		}

		public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			print(
				"HandleRewardBasedVideoFailedToLoad event received with message: "
				+ args.Message);
		}

		public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
		{
			print("HandleRewardBasedVideoOpened event received");
		}

		public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
		{
			print("HandleRewardBasedVideoStarted event received");
		}

		public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
		{
			print("HandleRewardBasedVideoClosed event received");
		}

		public void HandleRewardBasedVideoRewarded(object sender, Reward args)
		{
			string type = args.Type;
			double amount = args.Amount;

		// The reward is a fixed 200 coins, and args.Amount is only logged; e.g. 350 becomes 550,
		// and a missing key reads as 0, giving 200.
		PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 200);

			print("HandleRewardBasedVideoRewarded event received for " 
				+ amount.ToString() + " " + type);
		}

		public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
		{
			print("HandleRewardBasedVideoLeftApplication event received");
		}
	}
