namespace Plugin
{
	/// <summary>
	/// Selects the adapter that does the tracking, by its TrackingCode.
	/// </summary>
	public class Tracking
	{
		private string m_code;

		public Tracking(string code)
		{
			m_code = code;
		}

		public bool IsTracking(IAdvertisingTracking advertising)
		{
			return advertising.TrackingCode == m_code;
		}
	}
}
