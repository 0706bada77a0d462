/*
 * Holds one entry of a wealth ranking: id, name, money, level and avatar. Unlike TopPlayerModel,
 * the avatar is an int here.
 */
using System;
using UnityEngine;
public class TopRichesModel
{
	string userId=String.Empty;
	string userName=String.Empty;
	/// <summary>
	/// A long, not an int, so balances above int's range fit.
	/// </summary>
	long userMoney;
	int userLevel;
	int userAvatar;

	public TopRichesModel ()
	{
	}

	public int UserAvatar {
		get {
			return userAvatar;
		}
		set {
			userAvatar = value;
		}
	}

	public string UserId {
		get {
			return userId;
		}
		set {
			userId = value;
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

	public long UserMoney {
		get {
			return userMoney;
		}
		set {
			userMoney = value;
		}
	}

	public int UserLevel {
		get {
			return userLevel;
		}
		set {
			userLevel = value;
		}
	}
}
