// Stand-in for the StartApp SDK's Unity wrapper, which can't run here: only the members that
// the plug-in calls. loadAd after init loads an ad; showAd plays a viewer who sees it and
// closes it.
using UnityEngine;

namespace StartApp
{
	public class StartAppWrapper
	{
		public interface AdEventListener
		{
			void onReceiveAd();
			void onFailedToReceiveAd();
		}

		public interface AdDisplayListener
		{
			void adDisplayed();
			void adHidden();
		}

		public static string applicatonId;
		public static string developerId;

		private static bool s_initialized;

		public static void init()
		{
			Debug.Log("StartAppWrapper::init() > " + developerId + ", " + applicatonId);
			s_initialized = true;
		}

		public static void loadAd(AdEventListener listener)
		{
			if(s_initialized)
				listener.onReceiveAd();
			else
				listener.onFailedToReceiveAd();
		}

		public static void showAd(AdDisplayListener listener)
		{
			listener.adDisplayed();
			listener.adHidden();
		}
	}
}
