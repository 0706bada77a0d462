/*
 * Holds one player's avatar, name, level, money and counts of wins, losses, draws and give-ups.
 * Each property reads or writes its field directly, with no validation. Strings start empty and
 * counts start at zero until a caller fills them in.
 */
using System;
using UnityEngine;

public class TopPlayerModel
{
	/// <summary>
	/// Starts as an empty string rather than null, though the setter below still accepts null.
	/// </summary>
	private string userAvatar = String.Empty;
	private string userName = String.Empty;
	private int userLevel;
	private int userMoney;
	private int gameNumberWins;
	private int gameNumberLoses;
	private int gameNumberDraws;
	private int gameNumberGiveUp;

	public TopPlayerModel ()
	{
	}

	public string UserAvatar {
		get {
			return userAvatar;
		}
		set {
			userAvatar = value;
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

	public int UserLevel {
		get {
			return userLevel;
		}
		set {
			userLevel = value;
		}
	}

	public int UserMoney {
		get {
			return userMoney;
		}
		set {
			userMoney = value;
		}
	}

	public int GameNumberWins {
		get {
			return gameNumberWins;
		}
		set {
			gameNumberWins = value;
		}
	}

	public int GameNumberLoses {
		get {
			return gameNumberLoses;
		}
		set {
			gameNumberLoses = value;
		}
	}

	public int GameNumberDraws {
		get {
			return gameNumberDraws;
		}
		set {
			gameNumberDraws = value;
		}
	}

	public int GameNumberGiveUp {
		get {
			return gameNumberGiveUp;
		}
		set {
			gameNumberGiveUp = value;
		}
	}
}
