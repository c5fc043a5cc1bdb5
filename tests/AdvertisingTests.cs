/*
 * Tests each adapter through the SDK stubs by recording the order of the EventTypes it reports.
 * Adapters are created on fresh GameObjects, and their events are collected through list-backed
 * callbacks. Tracking is checked against the local web service by watching Debug.Log lines and the
 * queries the server kept.
 */
using System.Collections.Generic;
using System.Threading;
using Plugin;
using UnityEngine;
using Xunit;

/// <summary>
/// The adapters keep static state, so every test stays in this one class and runs one at a time.
/// </summary>
public class AdvertisingTests
{
	/// <summary>
	/// Puts Advertising on the object before the adapter, because the stub's AddComponent ignores
	/// RequireComponent; the adapter's Awake runs inside AddComponent.
	/// </summary>
	private static T Add<T>() where T : MonoBehaviour, new()
	{
		GameObject gameObject = new GameObject();
		gameObject.AddComponent<Advertising>();
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Builds an event whose callback appends each reported type to the given list, so a test can
	/// compare the exact order.
	/// </summary>
	private static AdvertisingEvent Recorder(List<EventTypes> events)
	{
		AdvertisingEvent e = new AdvertisingEvent();
		e.CallbackResult = delegate(EventResult result)
		{
			events.Add(result.type);
		};
		return e;
	}

	[Fact]
	public void HeyzapShowsInterstitialsTwoMinutesApart()
	{
		AdvertisingHeyzap heyzap = Add<AdvertisingHeyzap>();
		heyzap.actived = true;
		heyzap.enabledInterstitial = true;
		List<EventTypes> initialization = new List<EventTypes>();
		List<EventTypes> events = new List<EventTypes>();
		Dictionary<string, object> config = new Dictionary<string, object>();
		config["AppID"] = "heyzap-app";

		// Initialization fetches once, and that FetchSuccess goes to this first recorder.
		heyzap.Initializate(Recorder(initialization), config);
		Assert.Equal("heyzap-app", heyzap.HeyZapId);
		Assert.Equal(new[] { EventTypes.FetchSuccess }, initialization);

		Assert.True(heyzap.ShowInterstitial(Recorder(events)));
		// Opened comes first, then the FetchSuccess of a new fetch, then Skipped and Closed,
		// because the stub viewer closes the ad without clicking.
		Assert.Equal(new[] { EventTypes.Opened, EventTypes.FetchSuccess, EventTypes.Skipped, EventTypes.Closed }, events);

		events.Clear();
		// No event is passed, yet Failed reaches the list, so the adapter keeps the event given to
		// the earlier show; the refetched ad is still not shown this soon.
		Assert.False(heyzap.ShowInterstitial());
		Assert.Equal(new[] { EventTypes.Failed }, events);
	}

	[Fact]
	public void HeyzapRewardedVideoFinishes()
	{
		AdvertisingHeyzap heyzap = Add<AdvertisingHeyzap>();
		heyzap.actived = true;
		heyzap.enabledVideo = true;
		heyzap.Initializate(null);
		List<EventTypes> events = new List<EventTypes>();

		Assert.True(heyzap.ShowVideo(Recorder(events)));

		// Finished comes from the stub's incentivized_result_complete state, before the refetch's
		// FetchSuccess and the final Closed.
		Assert.Equal(new[] { EventTypes.Opened, EventTypes.Finished, EventTypes.FetchSuccess, EventTypes.Closed }, events);
	}

	[Fact]
	public void StartAppFetchesAndShowsAnInterstitial()
	{
		AdvertisingStartApp startApp = Add<AdvertisingStartApp>();
		startApp.actived = true;
		Dictionary<string, object> config = new Dictionary<string, object>();
		config["AccountID"] = "startapp-developer";
		config["AppID"] = "startapp-application";
		startApp.Initializate(null, config);
		// AccountID becomes the developer id and AppID the application id.
		Assert.Equal("startapp-developer", StartApp.StartAppWrapper.developerId);
		Assert.Equal("startapp-application", StartApp.StartAppWrapper.applicatonId);
		List<EventTypes> events = new List<EventTypes>();

		startApp.FetchInterstitial(Recorder(events));
		Assert.True(startApp.ShowInterstitial());

		// The first FetchSuccess is the explicit fetch's; the show passes no event, yet its events
		// arrive, because the event from the fetch is kept.
		Assert.Equal(new[] { EventTypes.FetchSuccess, EventTypes.Opened, EventTypes.FetchSuccess, EventTypes.Skipped, EventTypes.Closed }, events);
	}

	[Fact]
	public void SupersonicSendsTrackingOnlyWhenSelected()
	{
		WebService webService = new WebService();
		RequestInitializateTracking.webServiceUrl = webService.Start();
		AdvertisingSupersonic supersonic = Add<AdvertisingSupersonic>();
		ManualResetEvent answered = new ManualResetEvent(false);
		// logMessageReceived is static, so this handler is removed before the test ends to keep it
		// from firing in later tests.
		Application.LogCallback watch = delegate(string condition, string stackTrace, LogType type)
		{
			if(condition.StartsWith("WebService::RequestSupersonicSucces()"))
				answered.Set();
		};
		Application.logMessageReceived += watch;

		// This code does not match Supersonic's TrackingCode, so no request should go out.
		supersonic.InitializateTracking(new Tracking("other"));
		supersonic.InitializateTracking(new Tracking("SS2"));

		Assert.True(answered.WaitOne(10000));
		// A request sent for the other tracking would be at the server by now.
		Thread.Sleep(500);
		Application.logMessageReceived -= watch;
		webService.Stop();
		// Exactly one query arrived, and it is the one for the matching code.
		Assert.Equal(new[] { "ic=0&is=1&it=0" }, webService.queries);
	}

	[Fact]
	public void PollfishTakesItsKeyAndShowsNothing()
	{
		AdvertisingPollfish pollfish = Add<AdvertisingPollfish>();
		pollfish.actived = true;
		Dictionary<string, object> config = new Dictionary<string, object>();
		// Pollfish reads its developer key from the entry with an empty name.
		config[""] = "pollfish-key";

		pollfish.Initializate(null, config);

		Assert.Equal("pollfish-key", pollfish.AppDeveloperKey);
		Assert.False(pollfish.ShowInterstitial());
		Assert.False(pollfish.ShowVideo(null));
	}

	[Fact]
	public void OfferwallForwardsItsNotifications()
	{
		AdvertisingOfferwall offerwall = Add<AdvertisingOfferwall>();
		List<EventTypes> events = new List<EventTypes>();
		// The adapter is never activated, yet each On method forwards its own type, in the order
		// called.
		offerwall.Initializate(Recorder(events));

		offerwall.OnFetchFailed();
		offerwall.OnFetchSuccess();
		offerwall.OnFailed();
		offerwall.OnOpened();
		offerwall.OnFinished();
		offerwall.OnSkipped();
		offerwall.OnClosed();

		Assert.Equal(new[] { EventTypes.FetchFailed, EventTypes.FetchSuccess, EventTypes.Failed, EventTypes.Opened, EventTypes.Finished, EventTypes.Skipped, EventTypes.Closed }, events);
	}

	[Fact]
	public void ShowBeforeInitializateFails()
	{
		List<EventTypes> events = new List<EventTypes>();

		// Both adapters are shown without any Initializate, so each returns false and reports
		// Failed once.
		Assert.False(Add<AdvertisingHeyzap>().ShowVideo(Recorder(events)));
		Assert.False(Add<AdvertisingStartApp>().ShowInterstitial(Recorder(events)));

		Assert.Equal(new[] { EventTypes.Failed, EventTypes.Failed }, events);
	}

	[Fact]
	public void AdapterNotActivedStartsNothing()
	{
		AdvertisingHeyzap heyzap = Add<AdvertisingHeyzap>();
		heyzap.enabledInterstitial = true;
		AdvertisingStartApp startApp = Add<AdvertisingStartApp>();
		AdvertisingSupersonic supersonic = Add<AdvertisingSupersonic>();
		List<EventTypes> events = new List<EventTypes>();

		// With Actived false, Initializate leaves each adapter uninitialized and reports nothing,
		// even with interstitials enabled.
		heyzap.Initializate(Recorder(events));
		startApp.Initializate(Recorder(events));
		supersonic.Initializate(Recorder(events));

		Assert.False(heyzap.isInitializer());
		Assert.False(startApp.isInitializer());
		Assert.False(supersonic.isInitializer());
		Assert.Empty(events);
	}

	[Fact]
	public void ClickFinishesAndIsNotSkippedOnClose()
	{
		AdvertisingHeyzap heyzap = Add<AdvertisingHeyzap>();
		heyzap.actived = true;
		heyzap.Initializate(null);
		List<EventTypes> heyzapEvents = new List<EventTypes>();
		heyzap.FetchInterstitial(Recorder(heyzapEvents));
		AdvertisingStartApp startApp = Add<AdvertisingStartApp>();
		startApp.actived = true;
		startApp.Initializate(null);
		List<EventTypes> startAppEvents = new List<EventTypes>();
		startApp.FetchInterstitial(Recorder(startAppEvents));

		// A click reports Finished, and the following hide reports the refetch's FetchSuccess and
		// then Closed, with no Skipped; StartApp's adClicked and adHidden give the same order.
		Heyzap.HZInterstitialAd.listener("click", "default");
		Heyzap.HZInterstitialAd.listener("hide", "default");
		startApp.adClicked();
		startApp.adHidden();

		Assert.Equal(new[] { EventTypes.FetchSuccess, EventTypes.Finished, EventTypes.FetchSuccess, EventTypes.Closed }, heyzapEvents);
		Assert.Equal(new[] { EventTypes.FetchSuccess, EventTypes.Finished, EventTypes.FetchSuccess, EventTypes.Closed }, startAppEvents);
	}

	[Fact]
	public void RequestToAWebServiceThatDoesNotAnswerFails()
	{
		WebService webService = new WebService();
		RequestInitializateTracking.webServiceUrl = webService.Start();
		// The server is stopped before the request, so GetAsync faults and the listener gets 0
		// instead of an HTTP status; success is null and never called.
		webService.Stop();
		int code = -1;
		ManualResetEvent failed = new ManualResetEvent(false);

		new RequestInitializateTracking("ic=0&is=1&it=0", new RequestListener(null, delegate(int status)
		{
			code = status;
			failed.Set();
		})).execute();

		Assert.True(failed.WaitOne(10000));
		Assert.Equal(0, code);
	}
}
