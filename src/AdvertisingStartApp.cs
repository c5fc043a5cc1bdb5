/*
 * Connects the StartApp wrapper to the plugin's interstitial interface and receives the wrapper's
 * load and display callbacks on this instance. Initializate copies the ids into the wrapper,
 * initializes it and can load the first ad. loadAd and showAd are given this object, so
 * onReceiveAd, onFailedToReceiveAd, adDisplayed, adClicked and adHidden arrive here. Those
 * callbacks keep m_available in step and forward EventResults to the most recently registered
 * listener. A hidden ad triggers a reload unless automatic fetching is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Plugin
{
	[RequireComponent(typeof(Advertising))]
    public class AdvertisingStartApp : SingletonDontDestroy<AdvertisingStartApp>,IAdvertising, IAdvertisingInterstitial, StartApp.StartAppWrapper.AdEventListener, StartApp.StartAppWrapper.AdDisplayListener
    {
        private int id = Advertising.STARTAPP;

        [Header("Configuration Advertising StartApp:")]
        [Header(" * La activación del Test Mode se realiza desde la web.")]
        public bool actived;
		public bool disabledAutomaticFetchInterstitial;

        /// <summary>
        /// Replaced by the "AccountID" config entry, and the application id by "AppID", before
        /// being copied into the wrapper.
        /// </summary>
        public string StarteAppDeveloperId = "nnnnnnnnn";
        public string StarteAppApplicationId = "nnnnnnnnn";

	    /// <summary>
	    /// True between a received ad and its display or a failed load, and checked by
	    /// isAvailableInterstitial.
	    /// </summary>
	    private bool m_available;
        private bool m_initializer;
        /// <summary>
        /// Set by a click with a listener present. adHidden reads it to decide whether to report
        /// Skipped, then clears it.
        /// </summary>
        private bool m_finished;

	    private AdvertisingEvent m_eventAdvertising = null;
		private AdvertisingEvent m_event = null;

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
				return "Startapp";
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
				return disabledAutomaticFetchInterstitial;
			}
			set
			{
				disabledAutomaticFetchInterstitial = value;
			}
		}
		/// <summary>
		/// Maps to actived, so enabling interstitials here also activates the provider.
		/// </summary>
		public bool EnabledInterstitial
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
        
        public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log("AdvertisingStartApp::Initializate(config)");
            
            if(config!=null) 
			{
                StarteAppDeveloperId = config.ContainsKey("AccountID")? config["AccountID"].ToString() : StarteAppDeveloperId;
                StarteAppApplicationId = config.ContainsKey("AppID")? config["AppID"].ToString() : StarteAppApplicationId;
            }

			Initializate(e);
		}
		
		public void Initializate(AdvertisingEvent e)
		{
            m_eventAdvertising = e;
			if(actived)
            {
                Debug.Log("AdvertisingStartApp::Initializate()");
                // The ids must be assigned to the wrapper before init() is called, which reads
                // them.
                StartApp.StartAppWrapper.applicatonId = StarteAppApplicationId;
                StartApp.StartAppWrapper.developerId = StarteAppDeveloperId;
                StartApp.StartAppWrapper.init ();
                m_initializer = true;
                
                if(!disabledAutomaticFetchInterstitial)
                    FetchInterstitial(null);
            }
		}
		
		public bool isInitializer ()
		{
			return m_initializer;
		}

		/// <summary>
		/// Passing null keeps the previously registered listener. When no ad is ready, Failed is
		/// reported and false is returned.
		/// </summary>
		public bool ShowInterstitial(AdvertisingEvent e = null) 
		{
			if(e!=null)
				m_event = e;
			
			if(isAvailableInterstitial ()) 
			{
				StartApp.StartAppWrapper.showAd(this);
				return true;
			}else if (m_event!=null && m_event.CallbackResult != null)
			{
				m_event.CallbackResult(new EventResult(EventTypes.Failed, this));
			}
			
			return false;
		}
		
		public void FetchInterstitial(AdvertisingEvent e = null)
		{
			if(e!=null)
				m_event = e;
			
			// If an ad is already loaded, FetchSuccess is reported immediately instead of loading
			// again.
			if(!isAvailableInterstitial())
				StartApp.StartAppWrapper.loadAd(this);
			else if(m_initializer!=false && m_event!=null && m_event.CallbackResult!=null)
				m_event.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));
		}
		
		public bool isAvailableInterstitial ()
		{
			return m_initializer && m_available;
		}
		
		/// <summary>
		/// Notifies the initialization listener as well as the interstitial listener. Both get
		/// FetchSuccess when they are set.
		/// </summary>
		public void onReceiveAd()
        {
			m_available = true;

			if(m_eventAdvertising!=null && m_eventAdvertising.CallbackResult!=null)
				m_eventAdvertising.CallbackResult(new EventResult(EventTypes.FetchSuccess, this));

            if(m_event!=null && m_event.CallbackResult!=null)
                m_event.CallbackResult( new EventResult(EventTypes.FetchSuccess, this) );
        }
		public void onFailedToReceiveAd()
        {
			m_available = false;

			if(m_event!=null && m_event.CallbackResult!=null)
                m_event.CallbackResult( new EventResult(EventTypes.FetchFailed, this) );
		}
		public void adHidden()
        {
            // Reloading before the callbacks keeps an ad ready for the next show.
            // FetchInterstitial() keeps the current listener.
            if(!disabledAutomaticFetchInterstitial)
                FetchInterstitial();
			
			if(m_event!=null && m_event.CallbackResult!=null)
			{
				// Example: displayed and then hidden with no click gives Opened, Skipped, Closed.
				// With a click, it gives Opened, Finished, Closed.
				if(!m_finished)
					m_event.CallbackResult(new EventResult(EventTypes.Skipped, this));

				m_event.CallbackResult(new EventResult(EventTypes.Closed, this));
			}

			m_finished = false;
		}
		
		public void adDisplayed()
		{
			// An ad that has been displayed can no longer be shown, so availability drops until
			// the next onReceiveAd.
			m_available = false;

			if(m_event!=null && m_event.CallbackResult!=null)
                m_event.CallbackResult( new EventResult(EventTypes.Opened, this) );
		}
		
		/// <summary>
		/// A click is treated as completing the ad.
		/// </summary>
		public void adClicked()
		{
			Debug.Log("AdvertisingStartApp::adClicked() > event received");
			if(m_event!=null && m_event.CallbackResult!=null) 
			{
                m_event.CallbackResult( new EventResult(EventTypes.Finished, this) );
            
				m_finished = true;
			}
		}
	}
}
