/*
 * Turns server extension responses into calls on the XiPe game manager. The command string picks a
 * case, which reads typed fields from the SFS data object and forwards them. Command names and
 * field keys are written inline and mirror the values in XiPeCommand. Room settings and money
 * transfers are handed to an SFSResponseOutGamePlay instance spawned from a prefab instead of
 * going to the game directly.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class XiPeSFSResponse : SFSResponse
{

    public override void ExcuteCMD(ISFSObject dataObj, string cmd, GameManager gameManager)
    {
        this.gameManager = gameManager;
        // The cast throws InvalidCastException when the manager passed in is not a GameXiPe.
        GameXiPe phieuGameManager = (GameXiPe)gameManager;
        //new implement for M B
        Debug.Log("cmd = " + cmd);
        // Matching is exact and case-sensitive; a command with no case is only logged above.
        switch (cmd)
        {
            case "PlayerJoinRoom":
                //new start
                int playerJoin = dataObj.GetInt("OrderPlayerJoin");
                string playerJoinName = dataObj.GetUtfString("IdPlayerJoin");
                phieuGameManager.PlayerJoinRoom(playerJoinName, playerJoin);
            break;
            case "XiPeState":
                //phuong an moi Update State Player

                bool[] state = dataObj.GetBoolArray("PlayerState");
                // Orders and states are parallel arrays, paired by position.
                int[] ordersPlayer = dataObj.GetIntArray("Order");

                phieuGameManager.StatePlayer(ordersPlayer, state);

                break;
            case "StartGameXiPe":
                // Only a successful start reaches the game; a failed one changes nothing.
                if (dataObj.GetBool("Success")) {
                    int[] orders = dataObj.GetIntArray("Order");
                    int[] firstTwoCard = dataObj.GetIntArray("Card");
                    int timeStart = dataObj.GetInt("Time") * 10;

                    phieuGameManager.StartGame(orders, firstTwoCard);
                } else {

                }
                break;

            case "cmdFirstTwoCard":
                // Carries one card of one player's first two, with the position it takes in the
                // hand.
                int indexCard = dataObj.GetInt("indexCard");
                int orderplayer = dataObj.GetInt("OrderPlayer");
                int idCardF = dataObj.GetInt("idCard");
                phieuGameManager.FirstCard(orderplayer, idCardF,indexCard);
                break;
            case "cmdDealCard":
                // Parallel arrays pair each order with the card id dealt to it; indexCard is the
                // hand position shared by all of them.
                int[] orderss = dataObj.GetIntArray("Order");
                int[] idCarddealCard = dataObj.GetIntArray("IdCard");
                int index = dataObj.GetInt("indexCard");
                phieuGameManager.DealCard(orderss,idCarddealCard,index);
                break;

            case "CMD_To":
                int orderPlayerTo = dataObj.GetInt("OrderPlayer");
                int typeTo = dataObj.GetInt("typeTo");
                // Bet amounts arrive as longs; the final argument passed on is fixed at false for
                // bets coming from the server.
                long moneyTo = dataObj.GetLong("moneyTo");
                long moneyTheo = dataObj.GetLong("moneyTheo");
                long moneyAllPlayersTo = dataObj.GetLong("moneyAllPlayerTo");
                phieuGameManager.PlayerTo(orderPlayerTo, typeTo, moneyTo, moneyTheo, moneyAllPlayersTo, false);
                break;
            //turn to player-----------------------
            case "cmdTurnPlayer":
                int orderPlayerTurn = dataObj.GetInt("OrderPlayer"); 
                bool isFirstTurn = dataObj.GetBool("isFirstTurn");
                bool isTo = dataObj.GetBool("isTo");
                bool isTheo = dataObj.GetBool("isTheo");
                phieuGameManager.TurnPlayer(orderPlayerTurn,isFirstTurn,isTo,isTheo);
            break;

            //open card
            case "cmdOpenCard":
                int orderPlayerOpen = dataObj.GetInt("OrderPlayer");
                int indexCardOpen = dataObj.GetInt("indexCard");
                phieuGameManager.OpenCard(orderPlayerOpen, indexCardOpen);
                break;

            //result
            case "cmdResurt":
                int orderPlayerResult = dataObj.GetInt("OrderPlayer");
                long moneyResult = dataObj.GetLong("money");
                // The winner's order and money travel with two order arrays, all passed on
                // unchanged.
                int[] ordersOpenCard = dataObj.GetIntArray("OrdersOpenCard");
                int[] orders_Resurt =dataObj.GetIntArray("Order");
                phieuGameManager.Result(orders_Resurt, orderPlayerResult, moneyResult, ordersOpenCard);
                break;
            //cmdrepay
            case "cmdRepay":
                int orderPlayerRepay = dataObj.GetInt("OrderPlayer");
                long moneyRepay = dataObj.GetLong("money");
                phieuGameManager.Repay(orderPlayerRepay, moneyRepay);
                break;

            case "cmdLeaveRoom":
                int Host = dataObj.GetInt("Host");
                int order = dataObj.GetInt("OrderPlayer");
                int NumStartGame = dataObj.GetInt("NumStartGame");
                // Passes the leaving seat's order and the Host value.
                phieuGameManager.PlayerLeaveRoom(order,Host);
                break;
            case "SettingRoom": {
                // Spawns the out-of-game response handler under the manager's parent; SetParent
                // with false keeps its local layout values rather than its world position.
                GameObject goSFS = Object.Instantiate(phieuGameManager.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                goSFS.transform.SetParent(phieuGameManager.transform.parent, false);
                // The cast to SFSObject throws if the data object is some other ISFSObject
                // implementation.
                SFSObject data = (SFSObject) dataObj;
                goSFS.GetComponent<SFSResponseOutGamePlay>().ShowSettingRoom(GameConfig.GameKind, data);
                int[] indexLock = data.GetIntArray("IndexLock");
                long money = data.GetLong("Money");
                int time = data.GetInt("Time");
                bool isGetInfoRoom = data.GetBool("IsGetRoomSetting");
                    // Settings are applied to the table only when IsGetRoomSetting is false;
                    // otherwise they are only shown by the spawned handler.
                    if (!isGetInfoRoom) {
                        phieuGameManager.SetttingRoom(money, indexLock, time, true);
                    }
                    break;
            }
            case "SendMoneyToUser": {
                GameObject goSFS = Object.Instantiate(phieuGameManager.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                goSFS.transform.SetParent(phieuGameManager.transform.parent, false);
                goSFS.GetComponent<SFSResponseOutGamePlay>().GetResponseRecieveMoney((SFSObject) dataObj);
                break;
            }
            case "PlayerChatting":
                int chatType = dataObj.GetInt("ChatType");
                int orderChat = dataObj.GetInt("Order");
                // Emotion and game chats carry an int content and share one overload; text chats
                // carry a string and use the other; any other type is ignored.
                switch (chatType) {
                    case (int) GameChatType.CHAT_TYPE_EMOTION:
                        int chatContent1 = dataObj.GetInt("ChatContent");
                        phieuGameManager.Chat(chatType, chatContent1, orderChat);
                        break;
                    case (int) GameChatType.CHAT_TYPE_GAME:
                        int chatContent = dataObj.GetInt("ChatContent");
                        phieuGameManager.Chat(chatType, chatContent, orderChat);
                        break;
                    case (int) GameChatType.CHAT_TYPE_TEXT:
                        string chatContentText = dataObj.GetUtfString("ChatContent");
                        phieuGameManager.Chat(chatContentText, orderChat);
                        break;
                }
                break;
            case "QuaviNixUserOnline":
                // The user-online list goes straight to the invite prefab held by the manager.
                phieuGameManager.prefabInviteJoinRoom.ResponseGetUserOnline((SFSObject) dataObj);
                break;
            case "MauBinhStatePlayer":
            int[] orderss1 = dataObj.GetIntArray("Order");
            bool[] state1 = dataObj.GetBoolArray("StatePlayers");
            int[] spec = dataObj.GetIntArray("Spectator");
            break;

            //kickPlayer
            case "cmdKick":
            int OrderPlayerKick = dataObj.GetInt("OrderPlayer");
            // The kicked seat's order is passed to the manager.
            phieuGameManager.KickPlayer(OrderPlayerKick);
            break;

            case "MauBinhErro":
            break;

            //OnBuzz
            case "BPlayerBuzz":
            break;

            case "GetInforRoom":
            int[] ordersX = dataObj.GetIntArray("Order");
            bool[] states = dataObj.GetBoolArray("PlayerState");
            string[] idUsers = dataObj.GetUtfStringArray("IdUser");
            break;
        }
    }
}
