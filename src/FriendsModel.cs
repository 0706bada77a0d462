/// <summary>
/// One friend row, filled in GetListFriendsCallback.
/// </summary>
public class FriendsModel
{
	/// <summary>
	/// Id and name start empty, so the UI can read them before they are set.
	/// </summary>
	private string userId = string.Empty;
	private string userName = string.Empty;
	private long userMoney;
	/// <summary>
	/// An avatar index number, not an image path.
	/// </summary>
	private int userAvatar;
	/// <summary>
	/// 0 means not playing and 1 means playing. The UI shows "đang chơi" when this is 1.
	/// </summary>
	private int isOnline;

	public FriendsModel ()
	{
	}

	/// <summary>
	/// Gets or sets the user identifier.
	/// </summary>
	/// <value>The user identifier.</value>
	public string UserId {
		get {
			return this.userId;
		}
		set {
			userId = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the name of the user.
	/// </summary>
	/// <value>The name of the user.</value>
	public string UserName {
		get {
			return this.userName;
		}
		set {
			userName = value;
		}
	}

	/// <summary>
	/// Gets or sets the user money.
	/// </summary>
	/// <value>The user money.</value>
	public long UserMoney {
		get {
			return this.userMoney;
		}
		set {
			userMoney = value;
		}
	}

	/// <summary>
	/// Gets or sets the user avatar.
	/// </summary>
	/// <value>The user avatar.</value>
	public int UserAvatar {
		get {
			return this.userAvatar;
		}
		set {
			userAvatar = value;
		}
	}

	/// <summary>
	/// Gets or sets the is online
	/// Nếu có chơi hiện chữ "đang chơi" , 0 là ko có chơi , 1 là có chơi
	/// </summary>
	/// <value>The is online.</value>
	public int IsOnline {
		get {
			return this.isOnline;
		}
		set {
			isOnline = value;
		}
	}
}
