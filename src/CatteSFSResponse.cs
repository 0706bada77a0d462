/*
 * Routes each server command to the matching GameCatte action, selected by the command string. It
 * reads the command's named fields from the data object and passes them on. Several commands treat
 * the local player specially by comparing an order against the static GameCatte.myOrder.
 * Leave-room and room-setting commands also keep OrderHost and the host's permissions current.
 * Settings, money-transfer and invite responses go to separate handler components. Unknown
 * commands are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Ionic.Zlib;
using UnityEngine.UI;
using System;

public class CatteSFSResponse : SFSResponse
{
    public CatteSFSResponse()
        : base()
    {
    }

    /// <summary>
    /// gameManager must be a GameCatte, because the explicit cast below throws InvalidCastException
    /// for any other non-null manager.
    /// </summary>
    public override void ExcuteCMD(ISFSObject dataObj, string cmd, GameManager gameManager)
    {
        GameCatte mInstance = (GameCatte)gameManager;
        switch (cmd)
        {
            case "PlayerJoinRoom":
                int order = dataObj.GetInt("OrderPlayerJoin");
                string id = dataObj.GetUtfString("IdPlayerJoin");
                mInstance.PlayerJoinRoom(order, id);
                break;

            case "BPlayerReady":
                int OrderPlayer = dataObj.GetInt("OrderPlayer");
                // Only the local player's ready response is checked for Success. On failure the
                // not-enough-money alert shows and the ready state is left as it was, while other
                // players' states are applied directly.
                if (OrderPlayer == GameCatte.myOrder)
                {
                    bool Success = dataObj.GetBool("Success");
                    if (Success)
                    {
                        bool PlayerState = dataObj.GetBool("PlayerState");
                        mInstance.SetReady(OrderPlayer, PlayerState);
                    }
                    else
                    {
                        mInstance.catteAlertController.AlertNotEnoughMoney();
                    } 
                }
                else
                {
                    bool PlayerState = dataObj.GetBool("PlayerState");
                    mInstance.SetReady(OrderPlayer, PlayerState);
                }
                break;

            case "BPlayerStartGame":
                // If the start fails, an AlertContent of 1 shows the not-enough-money alert and
                // any other value shows the not-ready alert.
                bool Success1 = dataObj.GetBool("Success");
                if (Success1)
                {
                    int CatteOrder = dataObj.GetInt("CatteOrderFirstGo");
                    int[] Cards = dataObj.GetIntArray("IdCard");
                    int[] Order = dataObj.GetIntArray("Order");

                    mInstance.StartGame(Cards, CatteOrder, Order);
                }
                else
                {
                    int AlertCon = dataObj.GetInt("AlertContent");
                    if (AlertCon == 1)
                    {
                        mInstance.catteAlertController.AlertNotEnoughMoney();
                    }
                    else
                    {
                        mInstance.catteAlertController.AlertNotReady();
                    }
                }
                break;


            case "CatteDealCard":
                mInstance.StartDealCard();
                break;

            case "CattePlayerFirst":
                int Round = dataObj.GetInt("CatteRound");
                int firstOrder = dataObj.GetInt("OrderPlayer");
                mInstance.SetPlayerFirstGo(firstOrder, Round);
                break;

            case "CatteBeginRound":
                int beginOrder = dataObj.GetInt("OrderPlayer");
                int CatteRound = dataObj.GetInt("CatteRound");
                mInstance.SetBeginRound(beginOrder, CatteRound);
                break;

            case "CatteNextPlayer":
                 int nextOrder = dataObj.GetInt("OrderPlayer");
                mInstance.SendNextPlayer(nextOrder);
                break;

            case "CatteHitCard":
                int hitOrder = dataObj.GetInt("OrderPlayer");
                int idCardHit = dataObj.GetInt("IdCard");
                mInstance.HitCard(hitOrder, idCardHit);
                break;

            case "CatteShowCard":
                int showOrder = dataObj.GetInt("OrderPlayer");
                int idCardShow = dataObj.GetInt("IdCard");
                mInstance.ShowCard(showOrder, idCardShow);
                break;

            case "CatteResult":

                int[] Order2 = dataObj.GetIntArray("Order");
                int[] IdCard2 = dataObj.GetIntArray("IdCard");
                long[] Money = dataObj.GetLongArray("Money");

                int orderWin = dataObj.GetInt("CatteOrderPlayerWin");

                mInstance.ShowResult(Order2, IdCard2, orderWin, Money);
                break;

            case "CatteKillAll":
                int orderWinKillAll = dataObj.GetInt("CatteOrderPlayerWin");
                int[] Order3 = dataObj.GetIntArray("Order");
                long[] Money1 = dataObj.GetLongArray("Money");

                mInstance.ShowKillAll(Order3, Money1, orderWinKillAll);
                break;

            case "CatteLeaveRoom":
                int orderOut = dataObj.GetInt("OrderPlayer");
                // When the local player is the one leaving, it is flagged as kicked and the
                // "ConnectRoom" loading coroutine starts. PlayerLeaveRoom below still runs for
                // that order.
                if (orderOut == GameCatte.myOrder)
                {
                    GameConfig.isBeKick = true;
                    LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
                }

                mInstance.PlayerLeaveRoom(orderOut);

                //2. Thong tin host thay doi
                if (orderOut == mInstance.OrderHost)
                {
                    //Thong tin host va player moi thay doi
                    int newHost = dataObj.GetInt("Host");
                    // A new host order is read only when the leaving player was the host. That
                    // player is marked as host before OrderHost is overwritten.
                    CattePlayer newHostCattePlayer = mInstance.GetPlayerInRoomBy(newHost);
                    newHostCattePlayer.SetPlayerIsHost();

                    mInstance.OrderHost = newHost;
                }

                // Permissions are recomputed only while no game is running. The local player gets
                // host permission exactly when myOrder equals OrderHost.
                if (GameCatte.gameState != GameState.Started)
                {
                    mInstance.SetPermision(GameCatte.myOrder == mInstance.OrderHost);
                }
                break;

            case "CattePlayerWin":
                // The game state becomes End, and the deck, round image and buttons are hidden
                // before the winner is shown.
                GameCatte.gameState = GameState.End;
                mInstance.objDeck.SetActive(false);
                mInstance.imgRound.gameObject.SetActive(false);
                mInstance.HideAllButton();

                int CatteOrderPlayerWin = dataObj.GetInt("CatteOrderPlayerWin");
                long CatteMoneyAdd = dataObj.GetLong("CatteMoneyAdd");

                mInstance.SetPlayerWin(CatteOrderPlayerWin, CatteMoneyAdd);
                break;

            case "CattePlayerWinWhite":
                int CatteOrderPlayerWinWhite = dataObj.GetInt("CatteOrderPlayerWin");
                int[] Order1 = dataObj.GetIntArray("Order");
                int[] IdWhite = dataObj.GetIntArray("CatteWinWhite");
                long[] Money11 = dataObj.GetLongArray("Money");

                // Each player's hand sits under a key built from its index in Order1. For example,
                // Order1 = {2, 4} reads "IdCard0" for player 2 and "IdCard1" for player 4.
                for (int i = 0; i < Order1.Length; i++)
                {
                    int[] Cards = dataObj.GetIntArray("IdCard" + i.ToString());

                    List<CatteCard> Cards1 = new List<CatteCard>();
                    int i1 = 0;
                    while (i1 < Cards.Length)
                    {
                        // Each received card id indexes mInstance.Deck.Cards, and a new CatteCard
                        // is built from that deck entry.
                        Cards1.Add(new CatteCard(mInstance.Deck.Cards[Cards[i1]]));
                        i1++;
                    }

                    CattePlayer CattePlayerWhite = mInstance.GetPlayerInRoomBy(Order1[i]);
                    CattePlayerWhite.ShowAllCard(Cards1);
                }

                // Called only after every listed player's hand has been revealed.
                mInstance.ShowWinWhite(CatteOrderPlayerWinWhite, Order1, IdWhite, Money11);
                break;

            case "SettingRoom":
                // A fresh response-handler prefab is spawned under the game's parent, with
                // worldPositionStays false so it keeps its local layout. It then shows the
                // settings panel.
                GameObject obj = UnityEngine.Object.Instantiate(mInstance.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                obj.transform.SetParent(mInstance.transform.parent, false);
                SFSObject dat = dataObj as SFSObject;
                obj.GetComponent<SFSResponseOutGamePlay>().ShowSettingRoom(GameConfig.GameKind, dat);

                int[] Lock = dat.GetIntArray("IndexLock");
                int Time = dat.GetInt("Time");
                long RoomMoney = dat.GetLong("Money");

                // Each changed setting raises its own alert, so up to three alerts can appear.
                // These checks run before SetLockRoom and SetRoom receive the new values.
                if (mInstance.countLock != Lock.Length)
                {
                    mInstance.catteAlertController.AlertSettingRoom("Chủ phòng thay đổi số lượng người chơi!");
                }
                if (Time != GameConfig.RoomTime)
                {
                    mInstance.catteAlertController.AlertSettingRoom("Chủ phòng thay đổi thời gian " + Time + "s!");
                }
                if (RoomMoney != GameConfig.RoomMoney)
                {
                    mInstance.catteAlertController.AlertSettingRoom("Chủ phòng thay đổi tiền cược " + Utility.ConvertMoneyFormat(RoomMoney) + "!");
                }

                mInstance.SetLockRoom(Lock);
                mInstance.SetRoom(RoomMoney, Time);

                // A settings change clears every player's ready flag, and then host permissions
                // are reapplied.
                mInstance.UnReadyAll();

                mInstance.SetPermision(GameCatte.myOrder == mInstance.OrderHost);
                break;


            case "SendMoneyToUser":
                // As with SettingRoom, a new handler instance is spawned, here to process the
                // received-money response.
                GameObject obj1 = UnityEngine.Object.Instantiate(mInstance.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                obj1.transform.SetParent(mInstance.transform.parent, false);
                obj1.GetComponent<SFSResponseOutGamePlay>().GetResponseRecieveMoney(dataObj as SFSObject);
                break;

            case "PlayerChatting":
                int ChatType = dataObj.GetInt("ChatType");
                int chatOrder = dataObj.GetInt("Order");

                // The speaking player is looked up by Order before the chat type is examined.
                CattePlayer p = mInstance.GetPlayerInRoomBy(chatOrder);

                // Emotion and quick chats carry an integer that Utility maps to an icon or preset
                // text, custom chats carry the message string, and any other type is ignored.
                switch (ChatType)
                {
                    case (int)GameConfig.CHAT.CHAT_EMOTION:
                        int ChatContent = dataObj.GetInt("ChatContent");
                        p.ShowChatEmotion(Utility.GetIconChatEmotion(ChatContent));
                        break;

                    case (int)GameConfig.CHAT.CHAT_QUICK:
                        ChatContent = dataObj.GetInt("ChatContent");
                        p.ShowChatSimpleMessage(Utility.GetIconChatSimpleText(ChatContent));
                        break;
                    case (int)GameConfig.CHAT.CHAT_CUSTOM:
                        string ChatContent1 = dataObj.GetUtfString("ChatContent");
                        p.ShowChatMessage(ChatContent1);
                        break;
                }
                break;
            case "QuaviNixUserOnline":
                // The online-user list goes to the invite panel for display.
                mInstance.prefabInviteJoinRoom.ResponseGetUserOnline(dataObj as SFSObject);
                break;
            case "BPlayerBuzz":
                // A buzz carries no fields and only triggers the alert.
                mInstance.catteAlertController.AlertBuzz();
                break;
            // Unrecognised commands fall through without any effect.
            default:
                break;
        }
    }
}
