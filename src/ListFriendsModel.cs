/// <summary>
/// Top Friends model.
/// dùng cho màn hình bạn bè
/// </summary>

public class ListFriendsModel
{
	
	/// <summary>
	/// Only friendAvatar starts as an empty string. friendName stays null until it is set, so
	/// reading it first gives null. Here the avatar is a string, whereas FriendsModel stores it as
	/// an int.
	/// </summary>
	private string friendAvatar = string.Empty;
	private string friendName;
	/// <summary>
	/// The level and the four result counters are plain ints that start at zero, and their setters
	/// store any value they are given.
	/// </summary>
	private int friendLevel;
	private int friendNumberWins;
	private int friendNumberDraws;
	private int friendNumberLoses;
	private int friendNumberGiveUp;

	public string FriendAvatar {
		get {
			return this.friendAvatar;
		}
		set {
			friendAvatar = value;
		}
	}

	public string FriendName {
		get {
			return this.friendName;
		}
		set {
			friendName = value;
		}
	}

	public int FriendLevel {
		get {
			return this.friendLevel;
		}
		set {
			friendLevel = value;
		}
	}

	public int FriendNumberWins {
		get {
			return this.friendNumberWins;
		}
		set {
			friendNumberWins = value;
		}
	}

	public int FriendNumberDraws {
		get {
			return this.friendNumberDraws;
		}
		set {
			friendNumberDraws = value;
		}
	}

	public int FriendNumberLoses {
		get {
			return this.friendNumberLoses;
		}
		set {
			friendNumberLoses = value;
		}
	}

	public int FriendNumberGiveUp {
		get {
			return this.friendNumberGiveUp;
		}
		set {
			friendNumberGiveUp = value;
		}
	}
}
