/*
 * Fills the plugin's interstitial and video interfaces for Pollfish without calling any SDK.
 * Initializate stores the initialization listener and, when actived, logs. The Show and Fetch
 * methods only record a non-null listener, and the Show methods log and return false. The
 * availability checks always return false, and m_initializer is never set, so isInitializer always
 * returns false. None of the stored listeners is invoked by this code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Plugin
{
	[RequireComponent(typeof(Advertising))]
    public class AdvertisingPollfish : SingletonDontDestroy<AdvertisingPollfish>,IAdvertising, IAdvertisingInterstitial, IAdvertisingVideo
    {
        private int id = Advertising.POLLFISH;
		
		[Header("Configuration Advertising Pollfish:")]
		public bool actived;
		public bool disabledAutomaticFetchInterstitial;
		public bool disabledAutomaticFetchVideo;

        [Header("Configuration Advertising Enabled:")]
        [Space(10)]
		public bool enabledInterstitial;
        /// <summary>
        /// These enabled and automatic-fetch flags are exposed through properties, but no method
        /// here reads them.
        /// </summary>
        public bool enabledVideo;

        /// <summary>
        /// Can be replaced from the config dictionary in the config overload of Initializate.
        /// </summary>
        public string AppDeveloperKey = "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx";
        public int pollfishPadding;

        /// <summary>
        /// Read only by ShowVideo, which includes it in its log line.
        /// </summary>
        public int showInterstitial;

        [Header("Configuration Debug:")]
        public bool enabledDebug;

        private bool m_initializer;
	    private bool m_available;
        private bool m_finishedInterstitial = false;
        private bool m_finishedVideo = false;

	    private AdvertisingEvent m_eventAdvertising = null;
		private AdvertisingEvent m_eventInterstitial = null;
		private AdvertisingEvent m_eventVideo = null;
        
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
				return "pollfish";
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
		public bool DisabledAutomaticFetchVideo
        {
			get
			{
				return disabledAutomaticFetchVideo;
			}
			set
			{
				disabledAutomaticFetchVideo = value;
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
        /// Overwrites AppDeveloperKey only when the dictionary has the matching key, then runs the
        /// common initialization.
        /// </summary>
        public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log("AdvertisingPollfish::Initializate(config)");
            
            if(config!=null) 
			{
                AppDeveloperKey = config.ContainsKey("")? config[""].ToString() : AppDeveloperKey;
            }

			Initializate(e);
		}
		
		public void Initializate(AdvertisingEvent e)
		{
            m_eventAdvertising = e;
			if(actived)
            {
                Debug.Log("AdvertisingPollfish::Initializate()");
                Debug.Log("AdvertisingPollfish DISABLED MACRO");
            }
		}
		
		public bool isInitializer ()
		{
			return m_initializer;
		}

		/// <summary>
		/// Keeps a previous listener when e is null, logs, and reports failure only through the
		/// false return value.
		/// </summary>
		public bool ShowInterstitial(AdvertisingEvent e = null) 
		{
			if(e!=null)
				m_eventInterstitial = e;
			
			Debug.Log("AdvertisingPollfish::ShowInterstitial()");
			return false;
		}
		
		public void FetchInterstitial(AdvertisingEvent e = null)
		{
			if(e!=null)
				m_eventInterstitial = e;
		}
		
		public bool isAvailableInterstitial()
		{
			return false;
		}
		
		/// <summary>
		/// The log line calls isAvailableVideo, which always returns false here.
		/// </summary>
		public bool ShowVideo(AdvertisingEvent e)
		{
			if(e!=null)
				m_eventVideo = e;
			
			Debug.Log("AdvertisingPollfish::ShowVideo() >> [ available: "+ isAvailableVideo() +", type: "+ showInterstitial +"]");
			return false;
		}
		
		/// <summary>
		/// Records the listener for later use. No fetch is made and no FetchSuccess or FetchFailed
		/// is reported.
		/// </summary>
		public void FetchVideo(AdvertisingEvent e = null)
		{
			if(e!=null)
				m_eventVideo = e;
		}

		public bool isAvailableVideo ()
		{
			return false;
		}
    }
}
