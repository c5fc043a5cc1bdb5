/*
 * Contracts the adapters implement: a base one for identity, activation and initialization, and
 * optional ones for interstitials, rewarded videos and tracking. Each fetch and show takes an
 * AdvertisingEvent whose callback receives the results.
 */
using System.Collections.Generic;

namespace Plugin
{
	public interface IAdvertising
	{
		int Id { get; }
		string Key { get; }
		bool Actived { get; set; }

		void Initializate(AdvertisingEvent e, Dictionary<string, object> config);
		void Initializate(AdvertisingEvent e);
		bool isInitializer();
	}

	public interface IAdvertisingInterstitial
	{
		bool DisabledAutomaticFetchInterstitial { get; set; }
		bool EnabledInterstitial { get; set; }

		bool ShowInterstitial(AdvertisingEvent e = null);
		void FetchInterstitial(AdvertisingEvent e = null);
		bool isAvailableInterstitial();
	}

	public interface IAdvertisingVideo
	{
		bool DisabledAutomaticFetchVideo { get; set; }
		bool EnabledVideo { get; set; }

		/// <summary>
		/// Unlike ShowInterstitial, the event argument has no default, so callers must pass one,
		/// even if it is null.
		/// </summary>
		bool ShowVideo(AdvertisingEvent e);
		void FetchVideo(AdvertisingEvent e = null);
		bool isAvailableVideo();
	}

	public interface IAdvertisingTracking
	{
		string TrackingCode { get; }

		void InitializateTracking(Tracking tracking, Dictionary<string, object> config);
		void InitializateTracking(Tracking tracking);
	}
}
