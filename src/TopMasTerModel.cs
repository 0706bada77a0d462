/// <summary>
/// Holds one row of the top-players leaderboard that GetListTopMasterCallback builds from each
/// response record. The id, name and avatar are strings, while the level and the win, loss, draw
/// and give-up counts are ints, each behind a plain get/set property.
/// </summary>
public class TopMasTerModel {

    /// <summary>
    /// The three strings start empty rather than null, so reading them before assignment gives an
    /// empty string.
    /// </summary>
    private string userId = string.Empty;
    private string userName = string.Empty;
    /// <summary>
    /// The four result counters start at zero and are stored as given, with no check that they add
    /// up or stay non-negative.
    /// </summary>
    private int userNumberWins;
    private int userNumberLoses;
    private int userNumberDraws;
    private int userNumberGiveUp;
    /// <summary>
    /// GetListTopMasterCallback fills this from the response's score field, so it holds a score
    /// rather than a separate level value.
    /// </summary>
    private int userLevel;
    private string avatar = string.Empty;

	public string Avatar {
		get {
			return this.avatar;
		}
		set {
			avatar = value;
		}
	}

    public string UserId {
        get {
            return this.userId;
        }
        set {
            userId = value;
        }
    }

    public string UserName {
        get {
            return this.userName;
        }
        set {
            userName = value;
        }
    }

    public int UserNumberWins {
        get {
            return this.userNumberWins;
        }
        set {
            userNumberWins = value;
        }
    }

    public int UserNumberLoses {
        get {
            return this.userNumberLoses;
        }
        set {
            userNumberLoses = value;
        }
    }

    public int UserNumberDraws {
        get {
            return this.userNumberDraws;
        }
        set {
            userNumberDraws = value;
        }
    }

    public int UserNumberGiveUp {
        get {
            return this.userNumberGiveUp;
        }
        set {
            userNumberGiveUp = value;
        }
    }

    public int UserLevel {
        get {
            return this.userLevel;
        }
        set {
            userLevel = value;
        }
    }
}
