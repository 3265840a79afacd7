/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video ads behind one component.
 * Init must run first: it subscribes the event handlers, loads all three ad types with one shared
 * request, and sets bInitialized, which every Show and Hide method checks before touching an ad.
 * Closing an interstitial or a rewarded video reloads it so the next show has content. A granted
 * reward raises a movie counter in the game and user data, may offer the hero character, and then
 * hands out a reward item.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {
	private BannerView bannerView;
	private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
	/// <summary>
	/// False until Init runs; the show and hide methods return early while it is false, because the
	/// ad objects are still null then.
	/// </summary>
	public bool bInitialized = false;

	string interstitialID = "ca-app-pub-0000000000000000/0000000000";
	string BannerID = "ca-app-pub-0000000000000000/0000000001";
	string rewardID = "ca-app-pub-0000000000000000/0000000002";

	/// <summary>
	/// Reloads the interstitial after the user closes it, so a later ShowInterstitialAD has a newly
	/// loaded ad to show.
	/// </summary>
	public void 
	EventAdClose ( object sender, System.EventArgs args )
	{
		MonoBehaviour.print ("event ad close!");
		AdRequest request = new AdRequest.Builder ().Build();
		interstitial.LoadAd(request);
	}

	public void Init ()
	{
		Debug.Log("Admob!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		bInitialized = true;

	    rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		
		AdRequest request = new AdRequest.Builder().Build();
        
        // Load the rewarded video ad with our request.
        rewardBasedVideo.LoadAd(request, rewardID);

		interstitial = new InterstitialAd (interstitialID);
		interstitial.OnAdClosed += EventAdClose;
    

		interstitial.LoadAd (request);

		bannerView = new BannerView (BannerID, AdSize.Banner, AdPosition.TopLeft);
		bannerView.LoadAd (request);
	}


	public void 
	ShowInterstitialAD () 
	{
		if ( false == bInitialized )		return;
		interstitial.Show();
	}


	public void 
	ShowBannerViewAD () 
	{
		if ( false == bInitialized )		return;
		bannerView.Show ();
	}

	public void 
	ShowRewardVideoAD () 
	{
		if ( false == bInitialized )
			return;

        // The video is shown only when one has finished loading; otherwise the call does nothing.
        if (this.rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
	}


	public void 
	HideBannerViewAD () 
	{
		if ( false == bInitialized )		return;
		bannerView.Hide ();
	}



    /// <summary>
    /// Counts the watched video in both GameData and the saved user data. If the hero is not yet
    /// acquired and the count has reached GameDefines.nHeroMoiveCount, it offers the hero; with a
    /// threshold of 5, the fifth reward opens the popup.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
		Singleton<GameData>.Instance.nMoive++;
		Singleton<UserData>.Instance.g_UserDataInfo.nMovieCount = Singleton<GameData>.Instance.nMoive;


		if (!Singleton<UserData>.Instance.g_UserCharacterInfo
		    [GameData.CHAR_ID.HERO].bAcquire)
		{
			if (Singleton<GameData>.Instance.nMoive >= GameDefines.nHeroMoiveCount)
			{
				Singleton<MyUIManager>.Instance.ShowTakeCharacterPopup(GameData.CHAR_ID.HERO);
			}
		}

		Singleton<MyUIManager>.Instance.UsingStoreDisplay();
		Singleton<RewardManager>.Instance.GetRewardItem();
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs e)
    {
    }

	/// <summary>
	/// Requests the next rewarded video as soon as this one closes, so IsLoaded can become true
	/// again.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, EventArgs e)
	{
		AdRequest request = new AdRequest.Builder().Build();
        
        // Load the rewarded video ad with our request.
        rewardBasedVideo.LoadAd(request, rewardID);
	}
}
