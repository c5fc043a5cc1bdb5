/*
 * Runs the plug-in outside Unity: it starts the local web service and points tracking requests at
 * it, then puts every adapter on one GameObject. It activates each adapter and initializes it with
 * one shared config and one callback that prints each event, then drives fetches and shows. Last,
 * it asks Supersonic for tracking and returns 0 only if a log line starting with WebService::
 * arrives within ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Plugin;
using UnityEngine;

/// <summary>
/// Plays Unity's and a game's part: puts the adapters on a GameObject as a scene would,
/// initializes them, asks for ads and prints what the adapters call back.
/// </summary>
public class Program
{
	public static int Main()
	{
		WebService webService = new WebService();
		// Tracking requests append their query to this address, so it has to be set before any
		// tracking request is sent.
		RequestInitializateTracking.webServiceUrl = webService.Start();

		GameObject gameObject = new GameObject();
		// Added first because the stub's AddComponent does not add required components on its own.
		gameObject.AddComponent<Advertising>();
		AdvertisingHeyzap heyzap = gameObject.AddComponent<AdvertisingHeyzap>();
		heyzap.actived = true;
		heyzap.enabledInterstitial = true;
		heyzap.enabledVideo = true;
		AdvertisingStartApp startApp = gameObject.AddComponent<AdvertisingStartApp>();
		startApp.actived = true;
		AdvertisingSupersonic supersonic = gameObject.AddComponent<AdvertisingSupersonic>();
		supersonic.Actived = true;
		AdvertisingPollfish pollfish = gameObject.AddComponent<AdvertisingPollfish>();
		pollfish.actived = true;
		AdvertisingOfferwall offerwall = gameObject.AddComponent<AdvertisingOfferwall>();
		offerwall.actived = true;

		AdvertisingEvent e = new AdvertisingEvent();
		e.CallbackResult = delegate(EventResult result)
		{
			Console.WriteLine("Game > " + result.advertising.Key + ": " + result.type);
		};

		Dictionary<string, object> config = new Dictionary<string, object>();
		config["AppID"] = "example-app";
		config["AccountID"] = "example-account";
		config[""] = "example-pollfish-key";
		foreach(IAdvertising advertising in new IAdvertising[] { heyzap, startApp, supersonic, pollfish, offerwall })
			advertising.Initializate(e, config);

		heyzap.FetchInterstitial(e);
		heyzap.ShowInterstitial(e);
		// Plays a viewer's click by calling the Heyzap stub's listener directly, after the first
		// show has already closed.
		Heyzap.HZInterstitialAd.listener("click", "default");
		heyzap.ShowInterstitial(e);
		heyzap.FetchVideo(e);
		heyzap.ShowVideo(e);

		startApp.FetchInterstitial(e);
		startApp.ShowInterstitial(e);

		Console.WriteLine("Game > pollfish shows: " + pollfish.ShowInterstitial(e));
		Console.WriteLine("Game > offerwall shows: " + offerwall.ShowInterstitial(e));
		offerwall.OnOpened();

		ManualResetEvent answered = new ManualResetEvent(false);
		// Subscribed before the tracking call so that the log line that comes once the request is
		// answered cannot be missed.
		Application.logMessageReceived += delegate(string condition, string stackTrace, LogType type)
		{
			if(condition.StartsWith("WebService::"))
				answered.Set();
		};
		supersonic.InitializateTracking(new Tracking("SS2"));
		// Waits at most ten seconds; false here makes Main return 1.
		bool done = answered.WaitOne(10000);

		webService.Stop();
		return done ? 0 : 1;
	}
}
