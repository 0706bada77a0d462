/*
 * Applies SmartFoxServer responses for the TLMN card table by matching the command string and
 * copying the fields from the ISFSObject into the GameTLMN singleton. That covers seats,
 * readiness, turns, hands, results, money and room settings, along with notices and sounds. Every
 * server seat order passes through TLMNUtility.GetTrueOrder before it indexes players or
 * btnNoPlayer, so the local user's seat is always index 0. Shared state lives outside this class:
 * CurrentPlayer, CurrentHand, GoFirstCard and hostId on GameTLMN, and RoomTime, RoomMoney and
 * isBeKick on GameConfig. Commands with no case fall to default and change nothing.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Assets.Scripts.MultiGame;
using Sfs2X.Entities;
/// <summary>
/// Holds no fields of its own; everything it reads or changes belongs to GameTLMN.instance,
/// GameConfig and the managers it calls.
/// </summary>
public class TLMNSFSResponse : SFSResponse
{
	public TLMNSFSResponse ()
	{
	}
	//!-- Move update SFS DataObject to excute class request
	public override void ExcuteCMD (ISFSObject dataObj, string cmd, GameManager gameManager)
	{
		// The whole switch shares one scope, so locals declared in one case (order, trueOrder,
		// player, truePlayer, host, playerLeave) are reused by later cases, which assign them
		// before reading.
		switch (cmd) {

		#region TLMNReady
		case "TLMNReady":
			bool isEnough = dataObj.GetBool ("EnoughMoney");
			int order = dataObj.GetInt ("Order");
			// Converts the server order to a local seat index, e.g. server order 1 seen from local
			// Order 3 becomes 2.
			int trueOrder = TLMNUtility.GetTrueOrder (order);
			// The ready mark is set only when the money check passed; on failure only the user who
			// asked sees the notice and no seat changes.
			if (isEnough) {
				GameTLMN.instance.players [trueOrder].SetReady (true);
				// Compared with the raw server order, not trueOrder, because
				// GameTLMN.instance.Order is itself a server order.
				if (order == GameTLMN.instance.Order) {
					GameTLMN.instance.ActiveReadyObject (false, true);
				}
			} else {
				if (GameTLMN.instance.Order == order) {
					NoticeManager.instance.Move (GameTLMN.instance.txtNotice.gameObject, "Bạn không đủ tiền chơi bàn này.", 200f, 1f, true, GameTLMN.instance.noticeStartPos.localPosition, true);
				}
			}
			break;
		#endregion

		#region TLMNBoReady
		case "TLMNBoReady":
			order = dataObj.GetInt ("Order");
			trueOrder = TLMNUtility.GetTrueOrder (order);
			GameTLMN.instance.players [trueOrder].SetReady (false);
			if (order == GameTLMN.instance.Order) {
				GameTLMN.instance.ActiveReadyObject (false, false);
			}
			break;
		#endregion

		#region TLMNStart
		// Accepted but does nothing; the cards arrive with TLMNDeal.
		case "TLMNStart":
			break;
		#endregion

		#region PlayerJoinRoom
		case "PlayerJoinRoom":
			string idPlayerJoin = dataObj.GetUtfString ("IdPlayerJoin");
			int orderPlayerJoin = dataObj.GetInt ("OrderPlayerJoin");
			// The newcomer is seated with their server order before their user info is requested,
			// and the local client then sends its own join request.
			GameTLMN.instance.InitPlayer (idPlayerJoin, orderPlayerJoin);
			GameTLMN.instance.GetInfoUser (idPlayerJoin);
			TLMNRequestManager.SendJoinRoom ();
			SoundManager.instance.PlaySingle (GameTLMN.instance.clipJoinRoom, 0);
			break;
		#endregion

		#region TLMNDeal
		case "TLMNDeal":
			GameTLMN.instance.DealCard (dataObj);
			break;
		#endregion

		#region TLMNCantDeal
		case "TLMNCantDeal":
			bool enoverMoney = dataObj.GetBool ("EnoughMoney");
			// The same EnoughMoney key as TLMNReady; false shows the same notice that TLMNReady
			// shows on failure.
			if (enoverMoney) {
				NoticeManager.instance.Move (GameTLMN.instance.txtNotice.gameObject, "Đối thủ chưa sẵn sàng.", 200f, 1f, true, GameTLMN.instance.noticeStartPos.localPosition, true);
			} else {
				NoticeManager.instance.Move (GameTLMN.instance.txtNotice.gameObject, "Bạn không đủ tiền chơi bàn này.", 200f, 1f, true, GameTLMN.instance.noticeStartPos.localPosition, true);
			}
			break;
		#endregion

		#region TLMNFirstTurn
		case "TLMNFirstTurn":
			int playerGoFirst = dataObj.GetInt ("TLMNGoFirstPlayer");
			// CurrentPlayer keeps a server order; only the user who goes first gets the in-game
			// controls and has GoFirstCard stored.
			GameTLMN.instance.CurrentPlayer = playerGoFirst;
			if (GameTLMN.instance.CurrentPlayer == GameTLMN.instance.Order) {
				GameTLMN.instance.ActiveInGameObject (true, false);
				GameTLMN.instance.GoFirstCard = dataObj.GetInt ("TLMNGoFirstCard");
			}
			break;
		#endregion

		#region TLMNPutHand
		case "TLMNPutHand":

			int[] cards = dataObj.GetIntArray ("TLMNHand");

			int player = dataObj.GetInt ("OrderPlayer");
			int truePlayer = TLMNUtility.GetTrueOrder (player);
			// An automatic play of the opening card clears GoFirstCard to -1.
			if (dataObj.GetBool ("TLMNAutoPutThreeSpade") == true) {
				GameTLMN.instance.GoFirstCard = -1;
			}

			// SetIdle runs only when CurrentHand is empty, which is the state TLMNNextTurn leaves
			// after a new round, and it runs before PutHand adds the new cards.
			if (GameTLMN.instance.CurrentHand.CardCount () == 0) {
				GameTLMN.instance.SetIdle ();
			}

			GameTLMN.instance.PutHand (cards, truePlayer);
			break;
		#endregion

		#region TLMNNextTurn	
		case "TLMNNextTurn":
			// The previous turn holder's countdown must be stopped before CurrentPlayer is
			// overwritten, or the wrong seat's timer would be stopped.
			int truePlayerStopCountDown = TLMNUtility.GetTrueOrder (GameTLMN.instance.CurrentPlayer);
			GameTLMN.instance.players [truePlayerStopCountDown].StopCountDown ();
			GameTLMN.instance.CurrentPlayer = dataObj.GetInt ("TLMNNextPlayer");
			bool newRound = dataObj.GetBool ("TLMNNewRound");
			if (GameTLMN.instance.CurrentPlayer == GameTLMN.instance.Order) {
				// The first flag is whether the turn is the local user's; the second is the
				// inverse of TLMNNewRound.
				GameTLMN.instance.ActiveInGameObject (true, !newRound);
			} else {
				GameTLMN.instance.ActiveInGameObject (false, !newRound);
			}
			if (newRound) {
				// A fresh empty hand makes the next TLMNPutHand see CardCount 0.
				GameTLMN.instance.CurrentHand = new TLMNHand ();
			}
			break;
		#endregion	

		#region TLMNPass
		case "TLMNPass":
			player = dataObj.GetInt ("OrderPlayer");
			truePlayer = TLMNUtility.GetTrueOrder (player);
			GameTLMN.instance.players [truePlayer].SetPass ();
			break;
		#endregion

		#region TLMNWin
		case "TLMNWin":
			player = 		dataObj.GetInt ("OrderPlayer");
			truePlayer = TLMNUtility.GetTrueOrder (player);
			int result = 	dataObj.GetInt ("TLMNResult");
			bool hasDiePlayer = dataObj.GetBool ("TLMNHasDiePlayer");
			// With a dying player present the winner gets result 6; otherwise TLMNResult minus one
			// is passed, so a result of 1 becomes 0.
			if (hasDiePlayer) {
				GameTLMN.instance.players [truePlayer].SetResult (6);
			} else {
				GameTLMN.instance.players [truePlayer].SetResult (result - 1);
			}
			//!-- Sound
			SoundManager.instance.PlaySingle (GameTLMN.instance.clipAddCoin, 0);
			break;
		#endregion

		#region TLMNEnd	
		case "TLMNEnd":
			bool dieGame = dataObj.GetBool ("TLMNDieGame");
			// In a TLMNDieGame ending no loser is marked here, and a negative OrderPlayer also
			// skips marking.
			if (!dieGame) {
				int loser = 	dataObj.GetInt ("OrderPlayer");
				if (loser >=0) {
					int trueLoser = 	TLMNUtility.GetTrueOrder (loser);
					int loserRank = 	dataObj.GetInt ("TLMNResult");
					GameTLMN.instance.players [trueLoser].SetResult (loserRank - 1);
					GameTLMN.instance.players [trueLoser].ShowLoseCard ();
				}
			}

			// Whoever holds the turn has their countdown stopped before the restart; InvokeRestart
			// gets 5.0f here and 6.0f after TLMNSuperWin.
			int a = 			TLMNUtility.GetTrueOrder (GameTLMN.instance.CurrentPlayer);
			//!-- Stop countdown current player
			GameTLMN.instance.players [a].StopCountDown ();
			GameTLMN.instance.InvokeRestart (5.0f);
			break;
		#endregion

		#region TLMNResultMoney
		case "TLMNResultMoney":
			// Keys are "OrderPlayer" plus each player's server Order, e.g. "OrderPlayer2"; a zero
			// amount shows nothing.
			for (int i = 0; i < GameTLMN.instance.players.Count; i++) {
				long money = dataObj.GetLong ("OrderPlayer" + GameTLMN.instance.players [i].Order);
				if (money != 0) {
					int truePlayerOrder = TLMNUtility.GetTrueOrder (GameTLMN.instance.players [i].Order);
					GameTLMN.instance.players [truePlayerOrder].ShowResultMoney (money);
				}
			}
				
			break;
		#endregion

		#region TLMNLeaveRoomIdle
		case "TLMNLeaveRoomIdle":
			//!-- Get player leave
			int playerLeave = 	dataObj.GetInt ("OrderPlayer");
			int truePlayerLeave = 	TLMNUtility.GetTrueOrder (playerLeave);
			//!-- Get new host
			int host = 	dataObj.GetInt ("Host");
			// A non-negative Host replaces GameTLMN.hostId; the ready controls then depend on
			// whether the local user is host.
			if (host >= 0) {
				GameTLMN.hostId=host;
				GameTLMN.instance.ShowHost ();
				GameTLMN.instance.ActiveReadyObject (host == GameTLMN.instance.Order, false);
			}
			GameTLMN.instance.ActiveReadyObject (GameTLMN.instance.Order == GameTLMN.hostId, false);
			GameTLMN.instance.DeactiveReadyCheck ();
			//!-- De active ui and active button sit
			GameTLMN.instance.players [truePlayerLeave].ui.gameObject.SetActive (false);
			GameTLMN.instance.btnNoPlayer [truePlayerLeave].gameObject.SetActive (true);

			SoundManager.instance.PlaySingle (GameTLMN.instance.clipLeaveRoom, 0);
			// When the local user is the one leaving, isBeKick becomes true unless IsUserLeft is
			// set, and the ConnectRoom loading coroutine starts on LoadingController.
			if (playerLeave == GameTLMN.instance.Order) {
				GameConfig.isBeKick = !GameTLMN.instance.IsUserLeft;
				LoadingController.instance.StartCoroutine (LoadingController.instance.Loading ("ConnectRoom"));
			}
			break;
		#endregion

		#region TLMNLeaveRoomStarted
		// Unlike the idle case, this resets the player's State to None, leaves the ready controls
		// untouched and does not set isBeKick.
		case "TLMNLeaveRoomStarted":
			//!-- Get player leave
			playerLeave = 	dataObj.GetInt ("OrderPlayer");
			truePlayerLeave = 	TLMNUtility.GetTrueOrder (playerLeave);
			//!-- Get new host
			host = 	dataObj.GetInt ("Host");
			if (host >= 0) {
				GameTLMN.hostId = host;
				GameTLMN.instance.ShowHost ();
			}
			//!-- De active ui and active button sit
			GameTLMN.instance.players [truePlayerLeave].State = Assets.Scripts.MultiGame.GameTLMN.TLMNPlayerState.None;
			GameTLMN.instance.players [truePlayerLeave].ui.gameObject.SetActive (false);
			GameTLMN.instance.btnNoPlayer [truePlayerLeave].gameObject.SetActive (true);

			SoundManager.instance.PlaySingle (GameTLMN.instance.clipLeaveRoom, 0);
			if (playerLeave == GameTLMN.instance.Order) {
				LoadingController.instance.StartCoroutine (LoadingController.instance.Loading ("ConnectRoom"));
			}
			break;
		#endregion



		#region TLMNSuperWin
		case "TLMNSuperWin":
			player = 		dataObj.GetInt ("OrderPlayer");
			truePlayer = TLMNUtility.GetTrueOrder (player);
			// The winner's cards are revealed, a notice and effect appear at the table card
			// position, the money is shown and the table restarts.
			GameTLMN.instance.players [truePlayer].ShowLoseCard ();
			NoticeManager.instance.Appear (GameTLMN.instance.imgNotice.gameObject, GameTLMN.instance.txtSuperWin, GameTLMN.instance.onTableCardPosition.position, false, 2.0f);
			NoticeManager.instance.ShowEffect (0, GameTLMN.instance.onTableCardPosition.position, GameTLMN.instance.onTableCardPosition.gameObject, false, 2.0f);
			long resultSuperWin = dataObj.GetLong ("TLMNMoney");
			GameTLMN.instance.players [truePlayer].ShowResultMoney (resultSuperWin);
			SoundManager.instance.PlaySingle (GameTLMN.instance.clipWin, 0);
			GameTLMN.instance.InvokeRestart (6.0f);
			break;
		#endregion

		#region TLMNDie
		case "TLMNDie":
			for (int i = 0; i < GameTLMN.instance.players.Count; i++) {
				// Each player's "OrderPlayer"+Order key holds a server order; every non-negative
				// one gets result 5, and when it is the local user they also hear the lose sound
				// and DeactiveDieCard runs.
				int dieCardSender = dataObj.GetInt ("OrderPlayer" + GameTLMN.instance.players [i].Order);
				if (dieCardSender >= 0) {
					int trueDieCardSender = TLMNUtility.GetTrueOrder (dieCardSender);
					int dieResult = dataObj.GetInt ("TLMNResult");
					GameTLMN.instance.players [trueDieCardSender].SetResult (5);
					SoundManager.instance.PlaySingle (GameTLMN.instance.clipAddCoin, 0);
					if (dieCardSender == GameTLMN.instance.Order) {
						SoundManager.instance.PlaySingle (GameTLMN.instance.clipLose, 0);
						GameTLMN.instance.players [trueDieCardSender].DeactiveDieCard ();
					}
				}
			}
			break;
		#endregion

		#region TLMNLock
		case "TLMNLock":
			player = 	dataObj.GetInt ("OrderPlayer");
			truePlayer = TLMNUtility.GetTrueOrder (player);
			// The locked player gets result 4; the lose sound is added only for the local user.
			GameTLMN.instance.players [truePlayer].SetResult (4);
			SoundManager.instance.PlaySingle (GameTLMN.instance.clipAddCoin, 0);
			if (player == GameTLMN.instance.Order) {
				SoundManager.instance.PlaySingle (GameTLMN.instance.clipLose, 0);
			}
			break;
		#endregion

		#region TLMNCountDown
		case "TLMNCountDown":
			player = dataObj.GetInt ("OrderPlayer");
			truePlayer = TLMNUtility.GetTrueOrder (player);
			int timeToThink = dataObj.GetInt ("TLMNTimeToThink");
			// StartCountDown receives both the server's think time and the local seat index.
			GameTLMN.instance.players [truePlayer].StartCountDown (timeToThink, truePlayer);
			break;
		#endregion

		#region SettingRoom
		case "SettingRoom":
			// The settings dialog comes from an instantiated prefab parented under the
			// GameManager's parent with worldPositionStays false; the cast needs dataObj to really
			// be an SFSObject.
			GameObject sfsResponse = Object.Instantiate (GameTLMN.instance.prefabSFSResponse, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
			sfsResponse.transform.SetParent (gameManager.transform.parent, false);
			SFSObject obj = (SFSObject)dataObj;
			sfsResponse.GetComponent<SFSResponseOutGamePlay> ().ShowSettingRoom (GameConfig.GameKind, obj);

			int[] indexLock = 	obj.GetIntArray ("IndexLock");
			GameTLMN.instance.LockPosition (indexLock);

			int t = 	obj.GetInt ("Time");
			long m = 	obj.GetLong ("Money");
			// Time and Money are compared with GameConfig before GameConfig is updated below, so
			// reordering would suppress the notices; a time other than 10, 15 or 30 updates the
			// label without a notice.
			if (t != GameConfig.RoomTime) {
				GameTLMN.instance.txtRoomTime.text = t.ToString ();
				switch (t) {
				case 10:
					NoticeManager.instance.Move (GameTLMN.instance.txtNotice.gameObject, "Chủ bàn vừa bật chế độ chơi nhanh 10s.", 200f, 1f, true, GameTLMN.instance.noticeStartPos.localPosition, true);
					break;
				case 15:
					NoticeManager.instance.Move (GameTLMN.instance.txtNotice.gameObject, "Chủ bàn vừa bật chế độ chơi nhanh 15s.", 200f, 1f, true, GameTLMN.instance.noticeStartPos.localPosition, true);
					break;
				case 30:
					NoticeManager.instance.Move (GameTLMN.instance.txtNotice.gameObject, "Chủ bàn vừa bật chế độ chơi 30s.", 200f, 1f, true, GameTLMN.instance.noticeStartPos.localPosition, true);
					break;
				}
			}
			if (m != GameConfig.RoomMoney) {
				GameTLMN.instance.txtRoomMoney.text = Utility.ConvertMoneyFormat (m);
				NoticeManager.instance.Move (GameTLMN.instance.txtNotice.gameObject, "Chủ bàn vừa thay đổi tiền cược " + GameTLMN.instance.txtRoomMoney.text.ToString (), 200f, 1f, true, GameTLMN.instance.noticeStartPos.localPosition, true);
			}
			GameConfig.RoomTime = t;
			GameConfig.RoomMoney = m;

			// After a settings change, ready controls are reset from host status and the ready
			// checks are cleared.
			GameTLMN.instance.ActiveReadyObject (GameTLMN.hostId == GameTLMN.instance.Order, false);
			GameTLMN.instance.DeactiveReadyCheck ();
			break;
		#endregion

		#region SendMoneyToUser
		case "SendMoneyToUser":
			// Parented under GameTLMN's parent here, not the GameManager's parent as in
			// SettingRoom.
			GameObject sfsResponseMoney = Object.Instantiate (GameTLMN.instance.prefabSFSResponse, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
			sfsResponseMoney.transform.SetParent (GameTLMN.instance.transform.parent, false);
			sfsResponseMoney.GetComponent<SFSResponseOutGamePlay> ().GetResponseRecieveMoney ((SFSObject)dataObj);
			break;
		#endregion

		#region PlayerChatting
		case "PlayerChatting":
			// Types 0 and 1 carry an int index mapped through Utility to an icon or a stock text;
			// type 2 carries the text itself; any other type shows nothing.
			int chatType = 	dataObj.GetInt ("ChatType");
			int sender = dataObj.GetInt ("Order");
			int trueSender = 	TLMNUtility.GetTrueOrder (sender);

			switch (chatType) {
			case 0:
				int chatEmotion = 	dataObj.GetInt ("ChatContent");
				GameTLMN.instance.players [trueSender].ShowChatEmotion (Utility.GetIconChatEmotion (chatEmotion));
				break;
			case 1:
				chatEmotion = 	dataObj.GetInt ("ChatContent");
				GameTLMN.instance.players [trueSender].ShowChatSimpleMessage (Utility.GetIconChatSimpleText (chatEmotion));
				break;
			case 2:
				string chatContent = 	dataObj.GetUtfString ("ChatContent");
				GameTLMN.instance.players [trueSender].ShowChatMessage (chatContent);
				break;
			}
			break;
		#endregion

		#region QuaviNixUserOnline
		case "QuaviNixUserOnline":
			GameTLMN.instance.prefabInviteJoinRoom.ResponseGetUserOnline ((SFSObject)dataObj);
			break;
		#endregion


		#region BPlayerBuzz
		case "BPlayerBuzz":
			// Only switches the buzz effect on.
			GameTLMN.instance.effectBuzz.SetActive (true);
			break;
		#endregion

		default:
			break;
		}
	}
}
