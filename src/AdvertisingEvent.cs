namespace Plugin
{
	public enum EventTypes
	{
		Opened,
		Closed,
		Skipped,
		Finished,
		Failed,
		FetchSuccess,
		FetchFailed
	}

	/// <summary>
	/// What an adapter tells the game: the kind of event and the adapter it comes from.
	/// </summary>
	public class EventResult
	{
		public EventTypes type;
		public IAdvertising advertising;

		public EventResult(EventTypes type, IAdvertising advertising)
		{
			this.type = type;
			this.advertising = advertising;
		}
	}

	/// <summary>
	/// The game's callback; the adapters call CallbackResult when it is set.
	/// </summary>
	public class AdvertisingEvent
	{
		public delegate void Callback(EventResult result);

		public Callback CallbackResult;
	}
}
