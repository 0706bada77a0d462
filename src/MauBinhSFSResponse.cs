/*
 * Routes server extension responses for the Mau Binh table to the game manager: each command name
 * decides which fields are read from the data object and which GameMauBinh method receives them.
 * The manager passed in must be a GameMauBinh, because it is cast without a check. Unknown
 * commands match no case and do nothing.
 */
using Sfs2X.Entities.Data;
using UnityEngine;
internal class MauBinhSFSResponse:SFSResponse{
	public override void ExcuteCMD(ISFSObject dataObj,string cmd,GameManager gameManager){
		this.gameManager = gameManager;
		GameMauBinh mauBinh=(GameMauBinh)gameManager;
		switch (cmd) {
		case "PlayerJoinRoom":				
			int orderJoin=dataObj.GetInt("OrderPlayerJoin");
			string idJoin=dataObj.GetUtfString("IdPlayerJoin");
			mauBinh.PlayerJoinRoom(idJoin,orderJoin);
			break;
		case "StateMauBinh":
			bool[] states=dataObj.GetBoolArray("PlayerState");
			int[] order=dataObj.GetIntArray("Order");
			mauBinh.StatePlayer(order, states);
			break;
		case "StartGameMauBinh":			
			if(dataObj.GetBool("Success")){
				int[] order2=dataObj.GetIntArray("Order");
				int[] cards=dataObj.GetIntArray("Card");
				// The server's time is multiplied by 10 before it reaches StartGame.
				int time=dataObj.GetInt("Time") * 10;
				mauBinh.StartGame(cards,order2,time);
			}else{
				mauBinh.ShowTextStartGame();
			}
			break;
		case "FinishMauBinh":
			bool[] finishs=dataObj.GetBoolArray("isFinishs");
			int[] order3=dataObj.GetIntArray("Order");
			mauBinh.Finish(order3,finishs);
			break;
		case "CompleteMauBinh":			
			int[] orders=dataObj.GetIntArray("Order");
			int[] cards2=dataObj.GetIntArray("Card");
			mauBinh.EndGame(orders, cards2);
			break;
		case "MauBinhDisconnect":
			int host=dataObj.GetInt("Host");
			int out_room=dataObj.GetInt("Order");
			int numStart=dataObj.GetInt("NumStartGame");
			mauBinh.PlayerDisconnect(out_room,host,numStart);
			break;
		case "MauBinh_TimeThink":			
			// This value is also scaled by 10, so the countdown sound fires only when the scaled
			// value is below 10, that is when the raw Time is 0 or less.
			int timeStep=dataObj.GetInt("Time") * 10;
			mauBinh.SetTime(timeStep);
			if (timeStep < 10) {
				mauBinh.SetAudioCountDown();
			}
			break;
		case "SettingRoom":
			// The settings popup is always shown through a spawned response prefab, but the room
			// itself is updated only when IsGetRoomSetting is false.
			GameObject obj=(GameObject)Object.Instantiate (mauBinh.prefabSFSResponse, new Vector3 (0, 0, 0), Quaternion.identity);
			obj.transform.SetParent (mauBinh.transform.parent, false);
			// The cast requires the payload to be a concrete SFSObject.
			SFSObject sFS = (SFSObject)dataObj;
			obj.GetComponent<SFSResponseOutGamePlay> ().ShowSettingRoom (GameConfig.GameKind, sFS);

			int[] numLock= sFS.GetIntArray ("IndexLock");
			long money= sFS.GetLong ("Money");
			bool chiAt= sFS.GetBool ("ChiAt");
			bool isGetRoomSetting = sFS.GetBool ("IsGetRoomSetting");
			if (!isGetRoomSetting) {
				mauBinh.SettingRoom (money, numLock, chiAt);
			}
			break;
		case "SendMoneyToUser":
			GameObject objSendMoney = (GameObject)Object.Instantiate (mauBinh.prefabSFSResponse, new Vector3 (0, 0, 0), Quaternion.identity);
			objSendMoney.transform.SetParent (mauBinh.transform.parent, false);
			objSendMoney.GetComponent<SFSResponseOutGamePlay> ().GetResponseRecieveMoney ((SFSObject)dataObj);
			break;
		case "PlayerChatting":
			int typeChat=dataObj.GetInt("ChatType"); 
			int orderChat= dataObj.GetInt("Order");
			// Types 0 and 1 carry an int content and type 2 a string; any other type is ignored.
			switch(typeChat){
			case 0:
				int content=dataObj.GetInt("ChatContent");
				mauBinh.Chat(content,typeChat,orderChat);
				break;
			case 1:
				content=dataObj.GetInt("ChatContent");
				mauBinh.Chat(content,typeChat,orderChat);
				break;
			case 2:
				string text=dataObj.GetUtfString("ChatContent");
				mauBinh.Chat(text,orderChat);
				break;
			}
			break;
		case "QuaviNixUserOnline":
			mauBinh.prefabInviteJoinRoom.ResponseGetUserOnline((SFSObject)dataObj);
			break;
		case "MauBinhStatePlayer":
			int[] orders2=dataObj.GetIntArray("Order");
			bool[] states3=dataObj.GetBoolArray("StatePlayers");
			int[] spectator=dataObj.GetIntArray("Spectator");
			mauBinh.StatePlayer(orders2, states3,spectator);
			break;
		case "MauBinhKick":
			int index = dataObj.GetInt("IndexKick");
			// The kicked seat index is compared with the local order; a match leaves the room,
			// sets the kick flag and loads the ConnectRoom scene.
			if(GameMauBinh.myOrder==index){
				SendMessageSFS.SendLeaveRoom();
				GameConfig.isBeKick=true;
				Application.LoadLevel("ConnectRoom");
			}
			// After any kick, the info box is closed when seat 0 is the host.
			if(mauBinh.objPlayers[0].IsHost)
				mauBinh.prefabInviteJoinRoom.OnCloseBoxInfoInGame();
			break;
		case "MauBinhErro":
			mauBinh.Erro(1);
			break;
		case "BPlayerBuzz":			
			mauBinh.AlertBuzz();
			break;
		case "GetInforRoom":
			int[] orders3=dataObj.GetIntArray("Order");
			bool[] states4=dataObj.GetBoolArray("PlayerState");
			string[] idUsers=dataObj.GetUtfStringArray("IdUser");
			mauBinh.GetInforRoom(idUsers, orders3, states4);
			break;
		}
	}
}
