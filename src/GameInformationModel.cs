/// <summary>
/// Holds one game's per-player record: id and name strings, plus separate counters for wins,
/// losses, draws and give-ups and a level, each behind a plain get/set property.
/// </summary>
public class GameInformationModel
{
	/// <summary>
	/// The id and name start as empty strings rather than null, so reading them before assignment
	/// gives an empty string.
	/// </summary>
	private string gameId = string.Empty;
	private string gameName = string.Empty;
	/// <summary>
	/// The four result counters are independent ints that start at zero. Nothing here keeps them
	/// consistent or rejects negatives.
	/// </summary>
	private int gameNumberWins;
	private int gameNumberLoses;
	private int gameNumberDraws;
	private int gameNumberGiveUp;
	private int gameLevel;

	public GameInformationModel ()
	{

	}

	public string GameId {
		get {
			return this.gameId;
		}
		set {
			gameId = value;
		}
	}

	public string GameName {
		get {
			return this.gameName;
		}
		set {
			gameName = value;
		}
	}

	public int GameNumberWins {
		get {
			return this.gameNumberWins;
		}
		set {
			gameNumberWins = value;
		}
	}

	public int GameNumberLoses {
		get {
			return this.gameNumberLoses;
		}
		set {
			gameNumberLoses = value;
		}
	}

	public int GameNumberDraws {
		get {
			return this.gameNumberDraws;
		}
		set {
			gameNumberDraws = value;
		}
	}

	public int GameNumberGiveUp {
		get {
			return this.gameNumberGiveUp;
		}
		set {
			gameNumberGiveUp = value;
		}
	}

	public int GameLevel {
		get {
			return this.gameLevel;
		}
		set {
			gameLevel = value;
		}
	}
}
