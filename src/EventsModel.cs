/// <summary>
/// Holds one event record as plain fields behind get/set properties that check nothing. Only
/// eventName starts as an empty string; the other strings start null and the numbers start at zero.
/// </summary>
public class EventsModel   {

	public EventsModel ()
	{
	}

	private int eventId;
	//title
	private string eventName = string.Empty;
	private string eventBanner;
	private string eventIcon;
	/// <summary>
	/// Held as a long, so amounts beyond the int range fit, but nothing here rejects negative
	/// values.
	/// </summary>
	private long moneyEvent;
	private string gameKey;
	private int eventType;// loại sự kiện
	/// <summary>
	/// The setter stores whatever int it gets and enforces no day range.
	/// </summary>
	private int dateOfWeek;

	public int DateOfWeek {
		get {
			return this.dateOfWeek;
		}
		set {
			dateOfWeek = value;
		}
	}

	public int EventType {
		get {
			return this.eventType;
		}
		set {
			eventType = value;
		}
	}

	public long MoneyEvent {
		get {
			return this.moneyEvent;
		}
		set {
			moneyEvent = value;
		}
	}

	public string GameKey {
		get {
			return this.gameKey;
		}
		set {
			gameKey = value;
		}
	}

	public string EventName {
		get {
			return this.eventName;
		}
		set {
			eventName = value;
		}
	}

	public string EventBanner {
		get {
			return this.eventBanner;
		}
		set {
			eventBanner = value;
		}
	}

	public string EventIcon {
		get {
			return this.eventIcon;
		}
		set {
			eventIcon = value;
		}
	}

	public int EventId {
		get {
			return this.eventId;
		}
		set {
			eventId = value;
		}
	}
}
