// Stand-ins for the ad services, not the services: there is no network here. A request or fetch
// is filled at once, and an ad or page that is shown prints one line saying so.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public enum Gender {
		Unknown,
		Male,
		Female
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class AdRequest {
		public const string TestDeviceSimulator = "SIMULATOR";
		public List<string> testDevices = new List<string> ();
		public List<string> keywords = new List<string> ();
		public Dictionary<string, string> extras = new Dictionary<string, string> ();
		public Gender gender;
		public DateTime? birthday;
		public bool? childDirected;

		public class Builder {
			AdRequest request = new AdRequest ();

			public Builder AddTestDevice (string deviceId) {
				request.testDevices.Add (deviceId);
				return this;
			}
			public Builder AddKeyword (string keyword) {
				request.keywords.Add (keyword);
				return this;
			}
			public Builder SetGender (Gender gender) {
				request.gender = gender;
				return this;
			}
			public Builder SetBirthday (DateTime birthday) {
				request.birthday = birthday;
				return this;
			}
			public Builder TagForChildDirectedTreatment (bool tag) {
				request.childDirected = tag;
				return this;
			}
			public Builder AddExtra (string key, string value) {
				request.extras[key] = value;
				return this;
			}
			public AdRequest Build () {
				return request;
			}
		}
	}

	public class InterstitialAd {
		public EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Console.WriteLine ("[ads] interstitial requested for " + adUnitId);
			loaded = true;
			if (OnAdLoaded != null) {
				OnAdLoaded (this, EventArgs.Empty);
			}
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Destroy () {
			loaded = false;
		}

		/// <summary>
		/// Only OnAdOpening is raised here; OnAdClosed never fires in this stub, unlike the real
		/// interstitial, which raises it when the user dismisses the ad.
		/// </summary>
		public void Show () {
			if (loaded) {
				loaded = false;
				Console.WriteLine ("[ads] interstitial shown");
				if (OnAdOpening != null) {
					OnAdOpening (this, EventArgs.Empty);
				}
			}
		}
	}
}

namespace ChartboostSDK {
	public enum CBLocation {
		Startup
	}

	public static class Chartboost {
		public static void cacheMoreApps (CBLocation location) {
			Console.WriteLine ("[ads] more apps cached at " + location);
		}

		public static void showMoreApps (CBLocation location) {
			Console.WriteLine ("[ads] more apps page shown at " + location);
		}
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		/// <summary>
		/// The options argument is ignored in this stub, unlike the real SDK, which reads it as
		/// flags.
		/// </summary>
		public static void Start (string publisherId, int options) {
			Console.WriteLine ("[ads] Heyzap started for " + publisherId);
		}
	}

	public static class HZInterstitialAd {
		static bool available;

		public static void Fetch () {
			available = true;
			Console.WriteLine ("[ads] Heyzap interstitial fetched");
		}

		public static bool IsAvailable () {
			return available;
		}

		public static void Show () {
			if (available) {
				available = false;
				Console.WriteLine ("[ads] Heyzap interstitial shown");
			}
		}
	}
}
