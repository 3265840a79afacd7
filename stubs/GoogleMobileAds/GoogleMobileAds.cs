// Stand-in for the Google Mobile Ads (AdMob) plug-in: no ad network; an ad that is shown "plays" at once to its end
// and raises the events the scripts subscribed. Prints what a player would notice.
using System;

namespace GoogleMobileAds { }

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { TopLeft }

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { Console.WriteLine("[ads] AdMob set up: banner loaded"); }
		public void Show() { Console.WriteLine("[ads] banner shown"); }
		public void Hide() { Console.WriteLine("[ads] banner hidden"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("[ads] interstitial shown");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class Reward : EventArgs { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		bool loaded;
		public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()); return; }
			loaded = false;
			Console.WriteLine("[ads] rewarded video played to its end");
			OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>A fresh player starts with a fresh plug-in.</summary>
		public static void ResetPlugin() { instance = null; }
	}
}
