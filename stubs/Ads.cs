// Stand-ins for the ad networks (GoogleMobileAds.Api, UnityEngine.Advertisements) and the
// "Interstitial Ad" object's AdManager. No ad is ever fetched: none is loaded or ready unless a
// test's own call (MakeReady) makes it so; then showing it plays it through to its callbacks.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type = "";
		public double Amount;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message = "";
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		bool loaded;

		/// <summary>No network here: the request stays pending and nothing loads.</summary>
		public void LoadAd(AdRequest request, string adUnitId) { }

		public bool IsLoaded() { return loaded; }

		/// <summary>Test side: an ad arrives.</summary>
		public void MakeReady()
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool ready;

		public static void Initialize(string gameId, bool testMode) { }

		public static bool IsReady() { return ready; }

		/// <summary>Test side: an ad arrives.</summary>
		public static void MakeReady() { ready = true; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = ready ? ShowResult.Finished : ShowResult.Failed;
			ready = false;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}

/// <summary>The interstitial ad object's manager; with no ad loaded, showing does nothing.</summary>
public class AdManager : MonoBehaviour
{
	public void ShowBanner() { }

	public void ShowUnityBanner() { }
}
