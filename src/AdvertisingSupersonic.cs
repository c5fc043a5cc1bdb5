/*
 * Starts the Supersonic agent with an app key and user id and lets the plugin's tracking step use
 * it. Initializate only starts the agent when actived is set, and it stores no result listener.
 * InitializateTracking runs only when the given Tracking reports this provider as tracked. It
 * initializes the agent if that has not happened yet, calls the wrapper's tracking step and sends
 * a web request. The request's success and failure handlers only log.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Plugin
{
    [RequireComponent(typeof(Advertising))]
	public class AdvertisingSupersonic : SingletonDontDestroy<AdvertisingSupersonic>,IAdvertising, IAdvertisingTracking
    {
        private int id = Advertising.SUPERSONIC;

        [Header(" * Supersonic se activa según el WebService.")]
        [Header("Configuration Advertising Supersonic:")]
        protected bool actived;

        public string SupersonicUserId = "xxxxxxxxxxxxxxxxxxxxxxxx";
		public string SupersonicAppKey = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";

        private bool m_initializer;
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
				return "SuperSonic";
			}
		}		

        /// <summary>
        /// The code this provider is identified by in tracking.
        /// </summary>
        public string TrackingCode
        {
            get
			{
				return "SS2";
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
        
        /// <summary>
        /// "AppID" becomes the app key and "AccountID" becomes the user id. A missing key keeps the
        /// current value.
        /// </summary>
        public void Initializate(AdvertisingEvent e, Dictionary<string, object> config)
		{
			Debug.Log("AdvertisingSupersonic::Initializate(config)");
            
            if(config!=null) 
			{
                SupersonicAppKey = config.ContainsKey("AppID")? config["AppID"].ToString() : SupersonicAppKey;
                SupersonicUserId = config.ContainsKey("AccountID")? config["AccountID"].ToString() : SupersonicUserId;
            }

			Initializate(e);
		}
		
		public void Initializate(AdvertisingEvent e)
		{
            m_eventAdvertising = e;
			if(actived)
            {
                Debug.Log("AdvertisingSupersonic::Initializate()");
                // The agent is started before interstitials are initialized with the key and user
                // id.
                Supersonic.Agent.start();
                Supersonic.Agent.initInterstitial(SupersonicAppKey, SupersonicUserId);
                m_initializer = true;
            }
		}

        /// <summary>
        /// Applies the config through the advertising overload with no listener, so
        /// m_eventAdvertising becomes null, then runs the tracking step.
        /// </summary>
        public void InitializateTracking (Tracking tracking, Dictionary<string, object> config)
		{
			Debug.Log("AdvertisingSupersonic::InitializateTracking(config)");

			Initializate(null, config);
			
			InitializateTracking(tracking);
		}

        public void InitializateTracking (Tracking tracking)
        {
			if(tracking.IsTracking(this))
			{
                // This retry still does nothing when actived is false, yet the tracking call and
                // request below run anyway.
                if(!isInitializer ()) 
                {
                    Initializate(null);
                }

				Debug.Log("AdvertisingSupersonic::InitializateTracking()");
				
				SupersonicWrapper.Traking();

				// The fixed query string is sent as given, and the result only reaches the two
				// logging handlers below.
				RequestInitializateTracking request = new RequestInitializateTracking("ic=0&is=1&it=0", 
				                                                                new RequestListener(RequestSucces, RequestFailed));
				request.execute();
			}
		}

        public bool isInitializer ()
		{
			return m_initializer;
		}
		
        protected void RequestSucces(string json)
		{
			Debug.Log("WebService::RequestSupersonicSucces() > "+ json);
		}
		
        protected void RequestFailed(int code)
	    {
            Debug.Log("WebService::RequestSupersonicFailed() > http web service error : "+ code);
        }
	}
}
