/*
 * Connects the Heyzap SDK to the plugin's advertising interfaces for interstitial and rewarded
 * video ads. Initializate starts the SDK, registers two listener delegates and can start the first
 * fetches. From then on, the SDK's string events are turned into EventResult callbacks for
 * whichever AdvertisingEvent was most recently given to a Show or Fetch call. The listeners are
 * field-initialized delegates, so the state they share with the instance methods lives in static
 * fields and is reached through Instance. Interstitials also have a two-minute gap enforced
 * between displays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// Unity adds an Advertising component to the same GameObject whenever this one is attached.
	/// </summary>
	[RequireComponent(typeof(Advertising))]
	public class AdvertisingHeyzap:SingletonDontDestroy<AdvertisingHeyzap>,IAdvertising, IAdvertisingInterstitial, IAdvertisingVideo
	{
		private int id = Advertising.HEYZAP;

		[Header("Configuration Advertising HeyZap:")]
		[Header(" * La activación del Test Mode se realiza desde la web.")]
		public bool actived;
		/// <summary>
		/// Initializate copies this into s_disabledAutomaticFetchInterstitial. While that copy is
		/// set, the first interstitial fetch is skipped and no refetch happens after an ad is
		/// hidden.
		/// </summary>
		public bool disabledAutomaticFetchInterstitial;
		public bool disabledAutomaticFetchVideo;
		/// <summary>
		/// Replaced by the "AppID" entry when the config overload of Initializate receives a
		/// dictionary that contains it.
		/// </summary>
		public string HeyZapId = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";

		[Space(10)]
		[Header("Configuration Advertising Enabled:")]
		public bool enabledInterstitial;
		public bool enabledVideo;
        
		/// <summary>
		/// These flags are static because the listener delegates are field initializers, which
		/// cannot reference the instance. The DisabledAutomaticFetch properties read and write
		/// these copies, but Initializate overwrites them from the inspector fields when actived is
		/// set.
		/// </summary>
		private static bool s_disabledAutomaticFetchInterstitial= false;
		private static bool s_disabledAutomaticFetchVideo= false;
		/// <summary>
		/// Holds the time of the last interstitial "show" event. It starts two minutes in the past
		/// so the first ShowInterstitial passes the gap check at once.
		/// </summary>
		private static DateTime m_time = DateTime.Now.AddMinutes(-2);
		/// <summary>
		/// Set when a "click" (or, for video, "incentivized_result_complete") arrives. The "hide"
		/// handler reads it to choose between reporting Skipped and Finished, then clears it for
		/// the next ad.
		/// </summary>
		private static bool m_finishedInterstitial = false;
		private static bool m_finishedVideo = false;
		private bool m_initializer;
		/// <summary>
		/// Receives FetchSuccess from interstitial "available" events. The two listeners below are
		/// replaced by each Show or Fetch call that passes a non-null event, so only the most
		/// recent caller is notified.
		/// </summary>
		private static AdvertisingEvent m_eventAdvertising = null;
		private static AdvertisingEvent m_eventInterstitial = null;
		private static AdvertisingEvent m_eventVideo = null;

        public int Id
        {
			get
			{
				return this.id;
			}
        }

        public string Key
        {
			get
			{
				return "Heyzap";
			}
		}
		public bool Actived
        {
			get
			{
				return actived;
			}
			set
			{
				actived = value;
			}
		}
		public bool DisabledAutomaticFetchInterstitial
        {
			get
			{
                return s_disabledAutomaticFetchInterstitial;
            }
			set
			{
				s_disabledAutomaticFetchInterstitial = value;
			}
		}
		public bool DisabledAutomaticFetchVideo
        {
			get
			{
                return s_disabledAutomaticFetchVideo;
            }
			set
			{
				s_disabledAutomaticFetchVideo = value;
			}
		}
		public bool EnabledInterstitial
		{
			get
			{
				return enabledInterstitial;
			}
			set
			{
				enabledInterstitial = value;
			}
		}
		public bool EnabledVideo
		{
			get
			{
				return enabledVideo;
			}
			set
			{
				enabledVideo = value;
			}
		}

		/// <summary>
		/// Checks each known state string with its own if. Any other state string is ignored.
		/// </summary>
		private Heyzap.HZInterstitialAd.AdDisplayListener listenerInterstitial = delegate(string adState, string adTag) 
		{
			if(adState.Equals("show")) 
			{
				Debug.Log("AdvertisingHeyzap::Interstitial::Show() > event received");
				
				// Stamping the display time here is what drives the two-minute gate in
				// ShowInterstitial.
				m_time = DateTime.Now;
				
				if(m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null)
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Opened, Instance));
			}
			
			if(adState.Equals("hide")) 
			{
				Debug.Log("AdvertisingHeyzap::Interstitial::Hide() > event received");
				
				// Refetching on hide keeps an ad ready for the next ShowInterstitial.
				if(!s_disabledAutomaticFetchInterstitial)
					Heyzap.HZInterstitialAd.Fetch();
				
				if(m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null)
				{
					// When no click arrived while the ad was open, the close is reported as
					// Skipped before Closed. Example: show, then hide with no click gives Opened,
					// Skipped, Closed.
					if(!m_finishedInterstitial)
						m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Skipped, Instance));
					
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Closed, Instance));
				}
				
				m_finishedInterstitial = false;
			}
			
			if(adState.Equals("click")) 
			{
				Debug.Log("AdvertisingHeyzap::Interstitial::Click() > event received");
				
				if(m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null) 
				{
					 // A click on an interstitial is reported as Finished. The flag is only set
					 // when a listener exists, so a click with no listener still leads to no
					 // Skipped on hide.
					 m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Finished, Instance));
					
					m_finishedInterstitial = true;
				}
			}
			
			if(adState.Equals("failed")) 
			{
				Debug.Log("AdvertisingHeyzap::Interstitial::Failed() > event received");
				
				if(m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null)
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, Instance));
			}
			
			if(adState.Equals("available")) 
			{
				Debug.Log("AdvertisingHeyzap::Interstitial::Available() > event received");
				
				// Interstitial availability is also reported to the initialization listener,
				// unlike video availability.
				if(m_eventAdvertising!=null && m_eventAdvertising.CallbackResult!=null)
					m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, Instance));
				
				if(m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null)
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess,Instance));
			}
			
			if(adState.Equals("fetch_failed")) 
			{
				Debug.Log("AdvertisingHeyzap::Interstitial::FetchFailed() > event received");
				
				if(m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null)
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchFailed, Instance));
			}
		};	
		/// <summary>
		/// Reports the same events as the interstitial listener, plus the rewarded outcome strings.
		/// It does not touch m_time, so videos have no display gap.
		/// </summary>
		private Heyzap.HZIncentivizedAd.AdDisplayListener listenerIncentivized = delegate(string adState, string adTag) 
		{
			if(adState.Equals("show")) 
			{
				Debug.Log("AdvertisingHeyzap::Video::Show() > event received");
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
					m_eventVideo.CallbackResult(new EventResult(EventTypes.Opened, Instance));
			}
			
			if(adState.Equals("hide")) 
			{
				Debug.Log("AdvertisingHeyzap::Video::Hide() > event received");
				
				// Refetching on hide keeps a video ready for the next ShowVideo.
				if(!s_disabledAutomaticFetchVideo)
					Heyzap.HZIncentivizedAd.Fetch();
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
				{
					if(!m_finishedVideo)
						m_eventVideo.CallbackResult(new EventResult(EventTypes.Skipped, Instance));
					
					m_eventVideo.CallbackResult(new EventResult(EventTypes.Closed, Instance));
				}
				
				m_finishedVideo = false;
			}
			
			if(adState.Equals("click")) 
			{
				Debug.Log("AdvertisingHeyzap::Video::Click() > event received");
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null) 
				{
					m_finishedVideo = true;
					
					m_eventVideo.CallbackResult(new EventResult(EventTypes.Finished, Instance));
				}
			}
			
			if(adState.Equals("failed")) 
			{
				Debug.Log("AdvertisingHeyzap::Video::Failed() > event received");
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
					m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, Instance));
			}
			
			if(adState.Equals("available")) 
			{
				Debug.Log ("AdvertisingHeyzap::Video::Available() > event received");
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
					m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, Instance));
			}
			
			if(adState.Equals("fetch_failed")) 
			{
				Debug.Log("AdvertisingHeyzap::Video::FetchFailed() > event received");
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
					m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchFailed, Instance));
			}
			
			// A completed reward counts as Finished and marks the video as finished, so the later
			// "hide" reports Closed without Skipped.
			if(adState.Equals("incentivized_result_complete")) 
			{
				Debug.Log("AdvertisingHeyzap::Incentivized::ResultComplete() > event received");
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
				{
					m_eventVideo.CallbackResult(new EventResult(EventTypes.Finished, Instance));

					m_finishedVideo = true;
				}
			}
			
			// An incomplete reward is reported as Failed. It does not set the finished flag, so
			// the following "hide" also reports Skipped.
			if(adState.Equals("incentivized_result_incomplete")) 
			{
				Debug.Log("AdvertisingHeyzap::Incentivized::ResultIncomplete() > event received");
				
				if(m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
                    m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, Instance));
			}
		};	

	    public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log("AdvertisingHeyzap::Initializate(config)");
			
			if(config!=null)
			{
                // Keys other than "AppID" are ignored, and a missing key keeps the inspector
                // value.
                HeyZapId = config.ContainsKey("AppID")? config["AppID"].ToString() : HeyZapId;
				Debug.Log("HeyZapId = "+ HeyZapId);
			}

			Initializate(e);
		}

		public void Initializate(AdvertisingEvent e)
		{
            m_eventAdvertising = e;
			// When actived is false, only the listener is stored and the SDK is never started, so
			// isInitializer stays false and every availability check returns false.
			if(actived)
            {
                Debug.Log("AdvertisingHeyzap::Initializate()");
                
                s_disabledAutomaticFetchInterstitial = disabledAutomaticFetchInterstitial;
                s_disabledAutomaticFetchVideo = disabledAutomaticFetchVideo;
                
                Heyzap.HeyzapAds.Start(HeyZapId, 9);
                
                Heyzap.HZInterstitialAd.SetDisplayListener( listenerInterstitial );
                Heyzap.HZIncentivizedAd.SetDisplayListener( listenerIncentivized );
                // This is set before the automatic fetches so that the availability checks inside
                // them can be true.
                m_initializer = true;

                if(!s_disabledAutomaticFetchInterstitial && enabledInterstitial)
                    FetchInterstitial (null);
                
                
                if(!s_disabledAutomaticFetchVideo && enabledVideo)
                    FetchVideo(null);
			}
		}
		
		public bool isInitializer ()
		{
			return m_initializer;
		}

		/// <summary>
		/// Passing null keeps the previously registered interstitial listener.
		/// </summary>
		public bool ShowInterstitial(AdvertisingEvent e = null) 
		{
			if(e!=null)
				m_eventInterstitial = e;
			
			if(isAvailableInterstitial()) 
			{
                // Requires at least two minutes since the last "show" event. Example: shown at
                // minute 0 and asked again at minute 1.5, the gap is 1.5, so Failed is reported
                // and false is returned.
                if(DateTime.Now.Subtract(m_time).TotalMinutes >= 2)
                {
                    Heyzap.HZInterstitialAd.Show();
                    return true;
                }else if (m_eventInterstitial!=null && m_eventInterstitial.CallbackResult != null)
				{
					m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, this));
				}
			}else if (m_eventInterstitial!=null && m_eventInterstitial.CallbackResult != null)
			{
				m_eventInterstitial.CallbackResult(new EventResult(EventTypes.Failed, this));
			}
			
			return false;
		}
		
		public void FetchInterstitial(AdvertisingEvent e = null)
		{
			if(e!=null)
				m_eventInterstitial = e;
			
			// If an ad is already loaded, FetchSuccess is reported immediately instead of fetching
			// again.
			if(!isAvailableInterstitial())
				Heyzap.HZInterstitialAd.Fetch();
			else if(m_initializer!=false && m_eventInterstitial!=null && m_eventInterstitial.CallbackResult!=null)
				m_eventInterstitial.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
			
		}
		
		public bool isAvailableInterstitial ()
		{
			return m_initializer && Heyzap.HZInterstitialAd.IsAvailable();
		}
		
		/// <summary>
		/// Unlike ShowInterstitial, this has no time gap and shows whenever a video is available.
		/// </summary>
		public bool ShowVideo(AdvertisingEvent e)
		{
			if(e!=null)
				m_eventVideo = e;
			
			if(isAvailableVideo()) 
			{
				Heyzap.HZIncentivizedAd.Show();
				return true;
			}else if (m_eventVideo!=null && m_eventVideo.CallbackResult != null)
			{
				m_eventVideo.CallbackResult(new EventResult(EventTypes.Failed, this));
			}
			
			return false;
		}
		
		public void FetchVideo(AdvertisingEvent e = null)
		{
			if(e!=null)
				m_eventVideo = e;
			
			// Follows the same rule as FetchInterstitial: fetch when nothing is loaded, otherwise
			// report FetchSuccess at once.
			if(!isAvailableVideo())
				Heyzap.HZIncentivizedAd.Fetch();
			else if(m_initializer!=false && m_eventVideo!=null && m_eventVideo.CallbackResult!=null)
				m_eventVideo.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
		}
		
		public bool isAvailableVideo ()
		{
			return m_initializer && Heyzap.HZIncentivizedAd.IsAvailable();
		}
	}
}
