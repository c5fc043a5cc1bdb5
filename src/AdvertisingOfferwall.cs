/*
 * Fills the plugin's interstitial interface for an offerwall provider without starting any SDK.
 * Initializate only stores the listener and logs. Show always returns false, and availability is
 * always false. The public On* methods forward a single event type each to the one stored
 * listener. That listener slot is shared, so the event passed to Initializate is replaced by any
 * later Show or Fetch call that passes a non-null event.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Plugin
{
    [RequireComponent(typeof(Advertising))]
	public class AdvertisingOfferwall : SingletonDontDestroy<AdvertisingOfferwall>,IAdvertising, IAdvertisingInterstitial
    {
        private int id = Advertising.OFFERWALL;
		
		[Header("Configuration Advertising Offerwall:")]
		public bool actived;
		/// <summary>
		/// Only stored and exposed through its property; nothing in this class reads it to trigger
		/// a fetch.
		/// </summary>
		public bool disabledAutomaticFetchInterstitial;
		
		/// <summary>
		/// Nothing in this class sets it to true, so isInitializer returns false.
		/// </summary>
		private bool m_initializer;
        /// <summary>
        /// A single listener slot shared by initialization and interstitial calls.
        /// </summary>
        private AdvertisingEvent m_eventOfferwall;

		private Offerwall m_offerwall;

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
					return "offerwall";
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
		/// Maps to actived, so enabling interstitials here also activates the offerwall.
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
        
        /// <summary>
        /// The config dictionary is not read; this only logs and defers to Initializate(e).
        /// </summary>
        public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log("AdvertisingOfferwall::Initializate(config)");

			Initializate(e);
		}
		
		public void Initializate(AdvertisingEvent e)
		{
            m_eventOfferwall = e;
			if(actived)
            {
                Debug.Log("AdvertisingOfferwall::Initializate()");

                Debug.Log("AdvertisingOfferwall DISABLED MACRO");
                
            }
		}

		public bool isInitializer()
		{
			return m_initializer;
		}

		/// <summary>
		/// Records a non-null listener and returns false without notifying it.
		/// </summary>
		public bool ShowInterstitial (AdvertisingEvent e = null)
		{
			if(e!=null)
				m_eventOfferwall = e;

			return false;
		}

		/// <summary>
		/// Only records a non-null listener. No fetch is started and no result is reported.
		/// </summary>
		public void FetchInterstitial (AdvertisingEvent e = null)
		{
            if(e!=null)
				m_eventOfferwall = e;
		}

		public bool isAvailableInterstitial ()
		{
            return false;
		}

		/// <summary>
		/// Each On* method reports one event type and does nothing when no listener or callback is
		/// set.
		/// </summary>
		public void OnFetchFailed()
        {
            if(m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null)
                m_eventOfferwall.CallbackResult( new EventResult(EventTypes.FetchFailed, this) );
        }

		public void OnFetchSuccess()
        {
            if(m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null)
                m_eventOfferwall.CallbackResult( new EventResult(EventTypes.FetchSuccess, this) );
        }
		
		public void OnFailed()
        {
            if(m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null)
                m_eventOfferwall.CallbackResult( new EventResult(EventTypes.Failed, this) );
        }
		public void OnOpened()
        {
            if(m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null)
                m_eventOfferwall.CallbackResult( new EventResult(EventTypes.Opened, this) );
        }
		public void OnFinished()
        {
            if(m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null)
                m_eventOfferwall.CallbackResult( new EventResult(EventTypes.Finished, this) );
        }
		public void OnSkipped()
        {
            if(m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null)
                m_eventOfferwall.CallbackResult( new EventResult(EventTypes.Skipped, this) );
        }
		public void OnClosed()
        {
            if(m_eventOfferwall!=null && m_eventOfferwall.CallbackResult!=null)
                m_eventOfferwall.CallbackResult( new EventResult(EventTypes.Closed, this) );
        }
	}
}
