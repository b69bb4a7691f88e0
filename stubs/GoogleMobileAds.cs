// Stand-in for the Google Mobile Ads Unity plug-in: no ad network is here, so no ad ever loads
// and the game goes on without one. Only the members that GamePlay calls.
using System;

namespace GoogleMobileAds.Api {

	public enum AdSize { Banner }
	public enum AdPosition { Top }
	public enum Gender { Male }

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class AdRequest {
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder {
			public Builder AddTestDevice (string deviceId) { return this; }
			public Builder AddKeyword (string keyword) { return this; }
			public Builder SetGender (Gender gender) { return this; }
			public Builder SetBirthday (DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment (bool tagForChildDirectedTreatment) { return this; }
			public Builder AddExtra (string key, string value) { return this; }
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	// What BannerView and InterstitialAd share: their events, and a load that always fails here.
	public class AdView {
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public void LoadAd (AdRequest request) {
			// The failure is raised inside LoadAd before it returns; the plug-in reports its
			// result later.
			AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "No ad network is reachable from this stand-in." });
		}
	}

	public class BannerView : AdView {
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
	}

	public class InterstitialAd : AdView {
		public InterstitialAd (string adUnitId) { }
		public bool IsLoaded () { return false; }
		public void Show () { }
	}
}
