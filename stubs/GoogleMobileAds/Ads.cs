// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banners and interstitials that "load" at once with no network and only keep whether they show.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top = 0 }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public AdSize(int width, int height) { }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public bool IsShowing { get; private set; }

		public void LoadAd(AdRequest request)
		{
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void Show() { IsShowing = true; }
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId) { }

		public bool IsLoaded() { return loaded; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		/// <summary>
		/// Only AdOpened is raised here, and no AdClosing or AdClosed follows, whereas a real
		/// interstitial raises those when the user dismisses it.
		/// </summary>
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
		}
	}
}
