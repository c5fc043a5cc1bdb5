// Stand-in for the Heyzap ads SDK, which can't run here: only the members that the plug-in
// calls. Start begins with no ad loaded, and a fetch after it makes an ad available; Show plays
// a viewer who watches the ad and closes it. The listeners stay reachable so that a caller can
// play a viewer's click.
using UnityEngine;

namespace Heyzap
{
	public class HeyzapAds
	{
		internal static bool s_started;

		public static void Start(string publisherId, int flags)
		{
			Debug.Log("HeyzapAds::Start() > " + publisherId + ", " + flags);
			s_started = true;
			HZInterstitialAd.s_available = false;
			HZIncentivizedAd.s_available = false;
		}
	}

	/// <summary>
	/// One ad format: its listener, whether an ad is loaded, and what the SDK tells while it shows.
	/// </summary>
	public class HZAd<T> where T : HZAd<T>, new()
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static AdDisplayListener listener;

		internal static bool s_available;
		private static string[] s_showStates = new T().m_showStates;

		private string[] m_showStates;

		protected HZAd(params string[] showStates)
		{
			m_showStates = showStates;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			s_available = HeyzapAds.s_started;
			Tell(s_available ? "available" : "fetch_failed");
		}

		public static bool IsAvailable()
		{
			return s_available;
		}

		public static void Show()
		{
			if(!s_available)
			{
				Tell("failed");
				return;
			}

			s_available = false;
			foreach(string state in s_showStates)
				Tell(state);
		}

		private static void Tell(string state)
		{
			if(listener != null)
				listener(state, "default");
		}
	}

	public class HZInterstitialAd : HZAd<HZInterstitialAd>
	{
		public HZInterstitialAd() : base("show", "hide")
		{
		}
	}

	public class HZIncentivizedAd : HZAd<HZIncentivizedAd>
	{
		public HZIncentivizedAd() : base("show", "incentivized_result_complete", "hide")
		{
		}
	}
}
