// Stand-in for the Heyzap ads SDK, which can't run here: only the members that the plug-in
// calls. Start begins with no ad loaded, and a fetch after it makes an ad available; Show plays
// a viewer who watches the ad and closes it. The listeners stay reachable so that a caller can
// play a viewer's click.
using System;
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
			HZInterstitialAd.s_ad.available = false;
			HZIncentivizedAd.s_ad.available = false;
		}
	}

	/// <summary>
	/// One ad format's state: whether an ad is loaded, and what the SDK tells while it shows.
	/// </summary>
	internal class HZAdUnit
	{
		private Action<string> m_tell;
		private string[] m_showStates;
		public bool available;

		public HZAdUnit(Action<string> tell, params string[] showStates)
		{
			m_tell = tell;
			m_showStates = showStates;
		}

		public void Fetch()
		{
			available = HeyzapAds.s_started;
			m_tell(available ? "available" : "fetch_failed");
		}

		public void Show()
		{
			if(!available)
			{
				m_tell("failed");
				return;
			}

			available = false;
			foreach(string state in m_showStates)
				m_tell(state);
		}
	}

	public class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static AdDisplayListener listener;

		internal static HZAdUnit s_ad = new HZAdUnit(delegate(string state)
		{
			if(listener != null)
				listener(state, "default");
		}, "show", "hide");

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			s_ad.Fetch();
		}

		public static bool IsAvailable()
		{
			return s_ad.available;
		}

		public static void Show()
		{
			s_ad.Show();
		}
	}

	public class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static AdDisplayListener listener;

		internal static HZAdUnit s_ad = new HZAdUnit(delegate(string state)
		{
			if(listener != null)
				listener(state, "default");
		}, "show", "incentivized_result_complete", "hide");

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			s_ad.Fetch();
		}

		public static bool IsAvailable()
		{
			return s_ad.available;
		}

		public static void Show()
		{
			s_ad.Show();
		}
	}
}
