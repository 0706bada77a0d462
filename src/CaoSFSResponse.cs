/*
 * Takes a game-server response, named by a command string, and turns it into calls on the GameCao
 * controller for the Cao card table. It covers players joining, readying and leaving, game start,
 * card dealing and flipping, results and wins, room settings, money transfers, chat, online users
 * and buzz alerts. GameCao.myOrder is compared with the order in each response so the local player
 * can be handled apart from the others. GameCao.gameState and the controller's OrderHost decide
 * when host permissions are refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

public class CaoSFSResponse : SFSResponse
{
    public CaoSFSResponse()
    {

    }

    public override void ExcuteCMD(ISFSObject dataObj, string cmd, GameManager gameManager)
    {
        // The cast throws InvalidCastException if the manager passed in is not a GameCao.
        GameCao gameController = (GameCao)gameManager;
        switch (cmd)
        {
            case "PlayerJoinRoom":
                int orderJoin = dataObj.GetInt("OrderPlayerJoin");
                string idPlayerJoin = dataObj.GetUtfString("IdPlayerJoin");
                gameController.PlayerJoinRoom(orderJoin, idPlayerJoin);
                break;
            case "BPlayerReady":
                int order = dataObj.GetInt("OrderPlayer");
                // Only the local player's response carries a meaningful Success flag. False means
                // the server refused the ready change, and the only reaction is the
                // not-enough-money alert.
                if(order == GameCao.myOrder){
                    bool success = dataObj.GetBool("Success");
                    if(success){
                        bool state = dataObj.GetBool("PlayerState");
                        gameController.SetReady(order, state);
                    }else{
                        gameController.caoAlertController.AlertNotEnoughMoney();
                    }
                }else{
                    // For other seats the state is applied directly, without reading Success.
                    bool state = dataObj.GetBool("PlayerState");
                    gameController.SetReady(order, state);
                }
                break;
            case "BPlayerStartGame":
                bool success2 = dataObj.GetBool("Success");
                if(success2){
                    int[] listOrder = dataObj.GetIntArray("Order");
                    gameController.StartGame(listOrder);
                }else{
                    // An AlertContent of 1 means not enough money, and any other value means not
                    // ready.
                    int alertContent = dataObj.GetInt("AlertContent");
                    if(alertContent == 1){
                        gameController.caoAlertController.AlertNotEnoughMoney();
                    }else{
                        gameController.caoAlertController.AlertNotReady();
                    }
                }
                break;
            case "QuaviNixDealCard":
                gameController.StartDealCard();
                break;
            case "CaoFlipCard":
                bool success3 = dataObj.GetBool("Success");
                int orderPlayer = dataObj.GetInt("OrderPlayer");
                // A failed flip is ignored, and OrderPlayer is read but not used.
                if(success3){
                    int indexCard = dataObj.GetInt("Index");
                    int idCard = dataObj.GetInt("IdCard");
                    gameController.FlipCard(indexCard, idCard, orderPlayer);
                }
                break;
            case "CaoFlipAllCard":
                bool success4 = dataObj.GetBool("Success");
                int orderPlayer2 = dataObj.GetInt("OrderPlayer");
                if(success4){
                    int[] listIdCard = dataObj.GetIntArray("IdCard");
                    gameController.FlipAllCard(listIdCard, orderPlayer2);
                }
                break;
            case "CaoResult":
                int[] CaoResult = dataObj.GetIntArray("CaoResult");
                int[] CaoScore = dataObj.GetIntArray("CaoScore");
                int[] listOrder2 = dataObj.GetIntArray("Order");
                long[] listMoney = dataObj.GetLongArray("Money");
                List<int[]> listCards = new List<int[]>();
                // Cards come one array per player under the keys IdCard0, IdCard1 and so on, one
                // for each entry in Order. With three orders the keys IdCard0 to IdCard2 are read,
                // so listCards[i] belongs to listOrder2[i].
                for(int i = 0; i < listOrder2.Length; i++){
                    int[] cards = dataObj.GetIntArray("IdCard" + i);
                    listCards.Add(cards);
                }
                // ShowResult is a coroutine, so the result display plays out over later frames,
                // after this method returns.
                gameController.StartCoroutine(gameController.ShowResult(listOrder2, listCards, CaoResult, listMoney));
                break;
            case "CaoWin":
                long Money = dataObj.GetLong("Money");
                int OrderPlayerWin = dataObj.GetInt("OrderPlayer");
                gameController.ShowWin(OrderPlayerWin, Money);
                break;
            case "CaoLeaveRoom":
                int orderLeave = dataObj.GetInt("OrderPlayer");
                // When the leaver is the local player, the kick flag is set and the ConnectRoom
                // loading coroutine is started. The player is still removed from the table below.
                if(orderLeave == GameCao.myOrder)
                {
                    GameConfig.isBeKick = true;
                    LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
                }
                gameController.PlayerLeaveRoom(orderLeave);
                // Host handover is checked against the old OrderHost before it is replaced. The
                // Host value is used both to look up the player and as the new OrderHost, so that
                // player must already be in the room.
                if(orderLeave == gameController.OrderHost){
                    int idHost = dataObj.GetInt("Host");
                    CaoPlayer player = gameController.GetPlayerInRoomBy(idHost);
                    player.SetPlayerIsHost();
                    gameController.OrderHost = idHost;
                }
                // Permissions are only recomputed while no game is running.
                if(GameCao.gameState != GameState.Started){
                    gameController.SetPermision(GameCao.myOrder == gameController.OrderHost);
                }
                break;
			case "SettingRoom":
                // The popup is parented with worldPositionStays set to false, so it keeps its
                // prefab layout under the controller's parent.
                GameObject alertSettingRoom = Object.Instantiate(gameController.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                alertSettingRoom.transform.SetParent(gameController.transform.parent, false);
                SFSObject saSetting = (SFSObject)dataObj;
                alertSettingRoom.GetComponent<SFSResponseOutGamePlay>().ShowSettingRoom(GameConfig.GameKind, saSetting);

                int[] newListLock = saSetting.GetIntArray("IndexLock");
                int timeRoom = saSetting.GetInt("Time");
                long moneyRoom = saSetting.GetLong("Money");

                // These checks run before SetLockRoom and SetRoom, so they compare against the
                // values held before this update. Each setting that changed raises its own alert,
                // up to three.
                if(gameController.countLock != newListLock.Length){
                    gameController.caoAlertController.AlertSettingRoom("Chủ phòng thay đổi số lượng người chơi!");
                }
                if(timeRoom != GameConfig.RoomTime){
                    gameController.caoAlertController.AlertSettingRoom("Chủ phòng thay đổi thời gian " + timeRoom + "s!");
                }
                if(moneyRoom != GameConfig.RoomMoney){
                    gameController.caoAlertController.AlertSettingRoom("Chủ phòng thay đổi tiền cược " + Utility.ConvertMoneyFormat(moneyRoom) + "!");
                }

                // Any settings change clears every ready flag and reapplies host permissions for
                // the local player.
                gameController.SetLockRoom(newListLock);
                gameController.SetRoom(moneyRoom, timeRoom);
                gameController.UnReadyAll();
                gameController.SetPermision(GameCao.myOrder == gameController.OrderHost);
                break;
            case "SendMoneyToUser":
                GameObject sendMoney = Object.Instantiate(gameController.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                sendMoney.transform.SetParent(gameController.transform.parent, false);
                sendMoney.GetComponent<SFSResponseOutGamePlay>().GetResponseRecieveMoney((SFSObject)dataObj);
                break;
            case "PlayerChatting":
                int chatType = dataObj.GetInt("ChatType");
                int order2 = dataObj.GetInt("Order");

                CaoPlayer player2 = gameController.GetPlayerInRoomBy(order2);
                // ChatContent has a different type per chat kind: 0 is an emotion icon index, 1 is
                // a preset message index and 2 is free text. Any other type is ignored.
                switch (chatType)
                {
                    case 0:
                        int chatContent = dataObj.GetInt("ChatContent");
                        player2.ShowChatEmotion(Utility.GetIconChatEmotion(chatContent));
                        break;
                    case 1:
                        chatContent = dataObj.GetInt("ChatContent");
                        player2.ShowChatSimpleMessage(Utility.GetIconChatSimpleText(chatContent));
                        break;
                    case 2:
                        string chatMess = dataObj.GetUtfString("ChatContent");
                        player2.ShowChatMessage(chatMess);
                        break;
                }
                break;
            case "QuaviNixUserOnline":
                // The online-user list is handed straight to the invite panel.
                gameController.prefabInviteJoinRoom.ResponseGetUserOnline((SFSObject)dataObj);
                break;
            case "BPlayerBuzz":
                gameController.caoAlertController.AlertBuzz();
                break;
            // Commands not listed here are dropped silently.
            default:
                break;
        }

    }
}
