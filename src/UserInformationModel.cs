/*
 * Holds one user's profile. The id, name, code, avatar and money are all kept as strings, money
 * included. It also holds a list of game results that starts with four default entries.
 */
using System.Collections.Generic;
public class UserInformationModel
{

	string externalID = string.Empty;
	string userName = string.Empty;
	string userCode = string.Empty;
	string userAvatar = string.Empty;
	string userMoney = string.Empty;
	List<GameResultModel> gameResult;

	public UserInformationModel ()
	{
		externalID 		= string.Empty;
		userName 		= string.Empty;
		userCode 		= string.Empty;
		userAvatar 		= string.Empty;
		userMoney		= string.Empty;
		// Seeds four entries so callers can index 0 to 3 without adding any first. Assigning
		// GameResult replaces this list whole, so the count of four holds only until then.
		gameResult		= new List<GameResultModel>(){
			new GameResultModel(),
			new GameResultModel(),
			new GameResultModel(),
			new GameResultModel()
		};
	}

	public List<GameResultModel> GameResult {
		get {
			return gameResult;
		}
		set {
			gameResult = value;
		}
	}

	public string ExternalID {
		get {
			return externalID;
		}
		set {
			externalID = value;
		}
	}

	public string UserName {
		get {
			return userName;
		}
		set {
			userName = value;
		}
	}

	public string UserCode {
		get {
			return userCode;
		}
		set {
			userCode = value;
		}
	}

	public string UserAvatar {
		get {
			return userAvatar;
		}
		set {
			userAvatar = value;
		}
	}

	public string UserMoney {
		get {
			return userMoney;
		}
		set {
			userMoney = value;
		}
	}
}
