// Stand-in for the Supersonic SDK and its wrapper, which can't run here: only the members
// that the plug-in calls, logging what they are given.
using UnityEngine;

namespace Supersonic
{
	public class Agent
	{
		public static void start()
		{
			Debug.Log("Supersonic.Agent::start()");
		}

		public static void initInterstitial(string appKey, string userId)
		{
			Debug.Log("Supersonic.Agent::initInterstitial() > " + appKey + ", " + userId);
		}
	}
}

public class SupersonicWrapper
{
	public static void Traking()
	{
		UnityEngine.Debug.Log("SupersonicWrapper::Traking()");
	}
}
