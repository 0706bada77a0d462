/*
 * Turns each Phom-table response from the SmartFox server into calls on the GamePhom scene
 * controller or on the PhomPlayer found by seat order. ExcuteCMD casts the given GameManager to
 * GamePhom, switches on the command string, reads the keys that command carries from the
 * ISFSObject and passes them on. Several branches compare a seat order with the static
 * GamePhom.myOrder, so some failure alerts appear only on the client whose player acted. The three
 * end-of-hand commands set the static GamePhom.gameState to End and hide the deck, round image and
 * buttons before showing results, and the leave-room branch reassigns the host and turn orders
 * that the game keeps.
 */
using Sfs2X.Entities.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhomSFSResponse : SFSResponse {
    /// <summary>
    /// The cast throws InvalidCastException if gameManager is not a GamePhom. A command string with
    /// no matching case falls through the switch and does nothing.
    /// </summary>
    public override void ExcuteCMD(ISFSObject dataObj, string cmd, GameManager gameManager) {
        GamePhom game = (GamePhom)gameManager;
        switch (cmd) {
            case "PlayerJoinRoom":
                int orderPlayerJoin = dataObj.GetInt("OrderPlayerJoin");
                string idPlayerJoin = dataObj.GetUtfString("IdPlayerJoin");
                game.PlayerJoinRoom(orderPlayerJoin, idPlayerJoin);
                break;
            case "PhomReady":
                int orderPlayer = dataObj.GetInt("OrderPlayer");
                // Only the local player's reply is checked for Success, and a false value means
                // the not-enough-money alert. For any other seat the PlayerState flag is applied
                // without reading Success.
                if (orderPlayer == GamePhom.myOrder) {
                    bool success = dataObj.GetBool("Success");
                    if (success) {
                        bool playerState = dataObj.GetBool("PlayerState");
                        game.SetReady(orderPlayer, playerState);
                    }
                    else {
                        game.phomAlertController.AlertNotEnoughMoney();
                    }
                }
                else {
                    bool playerState = dataObj.GetBool("PlayerState");
                    game.SetReady(orderPlayer, playerState);
                }
                break;
            case "PhomStart":
                // On success the dealt card ids, the first player's order and the Order array of
                // seats in the hand go to StartGame. On failure, AlertContent 1 gives the
                // not-enough-money alert and any other value gives the not-ready alert.
                bool success1 = dataObj.GetBool("Success");
                if (success1) {
                    int orderPlayerGoFist = dataObj.GetInt("PhomOrderFirstGo");
                    int[] iDCards = dataObj.GetIntArray("IdCard");
                    int[] playerOrders = dataObj.GetIntArray("Order");
                    game.StartGame(iDCards, orderPlayerGoFist, playerOrders);
                }
                else {
                    int alert = dataObj.GetInt("AlertContent");
                    if (alert == 1) {
                        game.phomAlertController.AlertNotEnoughMoney();
                    }
                    else {
                        game.phomAlertController.AlertNotReady();
                    }
                }
                break;
            case "PhomDealCard":
                game.StartDealCard();
                break;
            case "PhomPlayerFirst":
                int round1 = dataObj.GetInt("PhomRound");
                int orderPlayer1 = dataObj.GetInt("OrderPlayer");
                int orderPlayerPrev = dataObj.GetInt("PhomOrderPlayerPrev");
                // The round is set before the first player is marked; PhomNextPlayer below uses
                // the same order for the next turn.
                game.SetRound(round1);
                game.SetPlayerFirstGo(orderPlayer1);
                break;
            case "PhomNextPlayer":
                int round = dataObj.GetInt("PhomRound");
                int nextPlayer = dataObj.GetInt("OrderPlayer");
                int orderPlayerPrev1 = dataObj.GetInt("PhomOrderPlayerPrev");
                game.SetRound(round);
                // NextPlayer receives both the new turn's seat and the seat that played just
                // before it.
                game.NextPlayer(nextPlayer, orderPlayerPrev1);
                break;
            case "PhomHitCard":
                int orderPlayerHit = dataObj.GetInt("OrderPlayer");
                bool success2 = dataObj.GetBool("Success");
                if (success2) {
                    int idCardHit = dataObj.GetInt("IdCard");
                    game.HitCard(orderPlayerHit, idCardHit);
                }
                else {
                    // A rejected hit shows an alert only when the local player made it. A
                    // rejection for another seat changes nothing on this client.
                    if (orderPlayerHit == GamePhom.myOrder) {
                        game.phomAlertController.AlertCannotHitCard();
                    }
                }
                break;
            case "PhomTakeCard":
                int orderPlayerTk = dataObj.GetInt("OrderPlayer");
                int idCard = dataObj.GetInt("IdCard");
                game.TakeCard(orderPlayerTk, idCard);
                break;
            case "PhomCatchCard":
                // The catching seat arrives under PhomOrderPlayerCatch, not OrderPlayer. On
                // success, the catcher, the seat caught from, the money added and subtracted, and
                // the caught card ids go to CatchCard together.
                int orderPlayerCatch = dataObj.GetInt("PhomOrderPlayerCatch");
                bool success3 = dataObj.GetBool("Success");
                if (success3) {
                    int orderPlayerBeCatch = dataObj.GetInt("PhomOrderPlayerBeCatch");
                    long moneyAdd = dataObj.GetLong("PhomMoneyAdd");
                    long moneySub = dataObj.GetLong("PhomMoneySub");
                    int[] iDCards = dataObj.GetIntArray("IdCard");
                    game.CatchCard(orderPlayerCatch, orderPlayerBeCatch, moneyAdd, moneySub, iDCards);
                }
                else {
                    if (orderPlayerCatch == GamePhom.myOrder) {
                        game.phomAlertController.AlertCannotCatchCard();
                    }
                }
                break;
            case "PhomCreatePhom":
                int orderPlayerCreatePhom = dataObj.GetInt("OrderPlayer");
                // Only replies for the local seat are handled, because CreatePhom takes card ids
                // without a seat order. Messages about other seats are ignored here.
                if (orderPlayerCreatePhom == GamePhom.myOrder) {
                    bool success4 = dataObj.GetBool("Success");
                    if (success4) {
                        int[] iDCards = dataObj.GetIntArray("IdCard");
                        game.CreatePhom(iDCards);
                    }
                    else {
                        game.phomAlertController.AlertCannotCreatePhom();
                    }
                }
                break;
            case "PhomShowPhom":
                int orderPlayerShowPhom = dataObj.GetInt("OrderPlayer");
                bool success5 = dataObj.GetBool("Success");
                if (success5) {
                    // The phoms come as separate arrays under numbered keys. For example,
                    // PhomNPhom 2 reads IdCard0 and IdCard1, and 0 passes an empty list. Unlike
                    // the hit and catch branches, the failure alert here does not check the seat.
                    int nPhom = dataObj.GetInt("PhomNPhom");
                    List<int[]> iDCardss = new List<int[]>();
                    for (int i = 0; i < nPhom; i++) {
                        iDCardss.Add(dataObj.GetIntArray("IdCard" + i));
                    }
                    game.ShowPhom(orderPlayerShowPhom, iDCardss);
                }
                else {
                    game.phomAlertController.AlertCannotShowPhom();
                }
                break;
            case "PhomPlayerFire":
                int orderPlayerFire = dataObj.GetInt("OrderPlayer");
                game.SetPlayerFire(orderPlayerFire);
                break;
            case "PhomSendCard":
                int orderPlayerSend = dataObj.GetInt("OrderPlayer");
                bool success6 = dataObj.GetBool("Success");
                if (success6) {
                    int[] iDCards = dataObj.GetIntArray("IdCard");
                    game.SendCard(orderPlayerSend, iDCards);
                }
                else {
                    game.phomAlertController.AlertCannotSendCard();
                }
                break;
            case "PhomResult":
                // The state changes to End before the cards are laid out, so later handlers that
                // read GamePhom.gameState see the hand as over.
                GamePhom.gameState = GameState.End;
                game.objDeck.SetActive(false);
                game.imgRound.gameObject.SetActive(false);
                game.HideAllButton();
                bool phomAllFire = dataObj.GetBool("PhomAllFire");
                int[] nPlayerOrders = dataObj.GetIntArray("Order");
                long[] money = dataObj.GetLongArray("Money");
                // PrepareShowCard receives every seat first. Then IdCard0, IdCard1 and so on are
                // matched by index to nPlayerOrders, so IdCard2 holds the cards of the seat in
                // nPlayerOrders[2].
                game.PrepareShowCard(nPlayerOrders);
                for (int i = 0; i < nPlayerOrders.Length; i++) {
                    int[] cards = dataObj.GetIntArray("IdCard" + i);
                    game.ShowCard(nPlayerOrders[i], cards);
                }
                // If every player was burned, only a winner order is sent. Otherwise the PhomRank
                // and PhomScore arrays, indexed like nPlayerOrders, go to ShowResult. The Money
                // array is passed in both cases.
                if (phomAllFire) {
                    int winner = dataObj.GetInt("PhomOrderPlayerWin");
                    game.ShowAllFire(nPlayerOrders, winner, money);
                }
                else {
                    int[] rank = dataObj.GetIntArray("PhomRank");
                    int[] phomScore = dataObj.GetIntArray("PhomScore");
                    game.ShowResult(nPlayerOrders, rank, phomScore, money);
                }
                break;
            case "PhomPlayerU":
                GamePhom.gameState = GameState.End;
                game.objDeck.SetActive(false);
                game.imgRound.gameObject.SetActive(false);
                game.HideAllButton();
                int orderPlayerU = dataObj.GetInt("OrderPlayer");
                bool phomStateU = dataObj.GetBool("PhomStateU");
                // When PhomStateU is true, the winning player's phoms are rebuilt as PhomHand
                // objects. Each id is used as an index into game.Deck.Cards, so an id outside that
                // list throws.
                if (phomStateU == true) {
                    int nPhom = dataObj.GetInt("PhomNPhom");
                    List<int[]> ids = new List<int[]>();
                    for (int i = 0; i < nPhom; i++) {
                        ids.Add(dataObj.GetIntArray("IdCard" + i));
                    }
                    PhomPlayer player1 = game.GetPlayerInRoomBy(orderPlayerU);
                    List<PhomHand> hands = new List<PhomHand>();
                    for (int i = 0; i < ids.Count; i++) {
                        PhomHand hand = new PhomHand();
                        for (int j = 0; j < ids[i].Length; j++) {
                            hand.Cards.Add(new PhomCard(game.Deck.Cards[ids[i][j]]));
                        }
                        hands.Add(hand);
                    }
                    player1.ShowPhom(hands);
                    List<PhomCard> cards = player1.CardHits.Cards;
                    // After the phoms are shown, every card in the winner's CardHits is tinted
                    // gray.
                    for (int i = 0; i < cards.Count; i++) {
                        cards[i].GetComponent<UnityEngine.UI.Image>().color = Color.gray;
                    }
                }
                bool phomIsDen = dataObj.GetBool("PhomIsDen");
                // orderPlayerDen stays 0 when PhomIsDen is false, and ShowU receives it either
                // way, together with the flag.
                int orderPlayerDen = 0;
                if (phomIsDen == true) {
                    orderPlayerDen = dataObj.GetInt("PhomOrderPlayerDen");
                }
                long[] money1 = dataObj.GetLongArray("Money");
                int[] playerOrders1 = dataObj.GetIntArray("Order");
                game.ShowU(playerOrders1, money1, orderPlayerU, phomIsDen, orderPlayerDen);
                break;
            case "SettingRoom":
                // The setting popup is parented to the game's parent with worldPositionStays
                // false, so it keeps its prefab-local position and scale.
                GameObject alertSettingRoom = UnityEngine.Object.Instantiate(game.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                alertSettingRoom.transform.SetParent(game.transform.parent, false);
                SFSObject roomSetting = (SFSObject)dataObj;
                alertSettingRoom.GetComponent<SFSResponseOutGamePlay>().ShowSettingRoom(GameConfig.GameKind, roomSetting);
                int[] indexLocks = roomSetting.GetIntArray("IndexLock");
                int time = roomSetting.GetInt("Time");
                long _money = roomSetting.GetLong("Money");
                // The new values are compared with game.countLock, GameConfig.RoomTime and
                // GameConfig.RoomMoney before SetLockRoom and SetRoom run. Each value that differs
                // raises its own alert, so one message can show up to three.
                if (game.countLock != indexLocks.Length) {
                    game.phomAlertController.AlertSettingRoom("Chủ phòng thay đổi số lượng người chơi!");
                }
                if (time != GameConfig.RoomTime) {
                    game.phomAlertController.AlertSettingRoom("Chủ phòng thay đổi thời gian " + time + "s!");
                }
                if (_money != GameConfig.RoomMoney) {
                    game.phomAlertController.AlertSettingRoom("Chủ phòng thay đổi tiền cược " + Utility.ConvertMoneyFormat(_money) + "!");
                }
                game.SetLockRoom(indexLocks);
                game.SetRoom(_money, time);
                // After applying the settings, every ready state is cleared and controls are
                // re-granted according to whether the local player is host.
                game.UnReadyAll();
                game.SetPermision(GamePhom.myOrder == game.OrderHost);
                break;
            case "SendMoneyToUser":
                GameObject sendMoney = UnityEngine.Object.Instantiate(game.prefabSFSResponse, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                sendMoney.transform.SetParent(game.transform.parent, false);
                sendMoney.GetComponent<SFSResponseOutGamePlay>().GetResponseRecieveMoney((SFSObject)dataObj);
                break;
            case "PlayerChatting":
                int chatType = dataObj.GetInt("ChatType");
                int order = dataObj.GetInt("Order");
                PhomPlayer player = game.GetPlayerInRoomBy(order);
                // ChatType 0 is an emotion icon index and 1 is a simple-text sprite index, both
                // read as int. Type 2 reads ChatContent as a string instead, and any other type
                // shows nothing.
                switch (chatType) {
                    case 0:
                        int chatContent = dataObj.GetInt("ChatContent");
                        player.ShowChatEmotion(Utility.GetIconChatEmotion(chatContent));
                        break;
                    case 1:
                        chatContent = dataObj.GetInt("ChatContent");
                        player.ShowChatSimpleMessage(Utility.GetIconChatSimpleText(chatContent));
                        break;
                    case 2:
                        string chatContent2 = dataObj.GetUtfString("ChatContent");
                        player.ShowChatMessage(chatContent2);
                        break;
                }
                break;
            case "QuaviNixUserOnline":
                game.prefabInviteJoinRoom.ResponseGetUserOnline((SFSObject)dataObj);
                break;
            case "PhomLeaveRoom":
                int orderLeave = dataObj.GetInt("OrderPlayer");
                // When the leaving seat is the local player, the kicked flag is set and the
                // "ConnectRoom" loading coroutine starts on LoadingController. PlayerLeaveRoom
                // still runs afterwards for that seat.
                if (orderLeave == GamePhom.myOrder) {
                    GameConfig.isBeKick = true;
                    LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
                }
                game.PlayerLeaveRoom(orderLeave);
                // This host handoff must run before the permission step below, because that step
                // reads game.OrderHost. The server's Host field gives the new host seat, which is
                // marked in the UI and stored.
                if (orderLeave == game.OrderHost) {
                    int hostOrder = dataObj.GetInt("Host");
                    PhomPlayer phomHost = game.GetPlayerInRoomBy(hostOrder);
                    phomHost.SetPlayerIsHost();
                    game.OrderHost = hostOrder;
                }
                // Outside a started game, permission follows the host. During play, the
                // previous-player and first-go orders are replaced with the server's values only
                // when they pointed at the leaving seat.
                if (GamePhom.gameState != GameState.Started) {
                    game.SetPermision(GamePhom.myOrder == game.OrderHost);
                }
                else {
                    if (orderLeave == game.OrderPlayerPrev) {
                        int orderPlayerPrev2 = dataObj.GetInt("PhomOrderPlayerPrev");
                        game.OrderPlayerPrev = orderPlayerPrev2;
                    }
                    if (orderLeave == game.OrderFirstGo) {
                        game.OrderFirstGo = dataObj.GetInt("PhomOrderFirstGo");
                    }
                }
                break;
            case "PhomPlayerWin":
                // The same end-of-hand steps as PhomResult and PhomPlayerU are used here, followed
                // by one winner's order and the amount added to that player.
                GamePhom.gameState = GameState.End;
                game.objDeck.SetActive(false);
                game.imgRound.gameObject.SetActive(false);
                game.HideAllButton();
                int orderPlayerWin = dataObj.GetInt("PhomOrderPlayerWin");
                long money2 = dataObj.GetLong("PhomMoneyAdd");
                game.SetPlayerWin(orderPlayerWin, money2);
                break;
            case "ResetGame":
                // ResetGame gets no fields from the message.
                game.ResetGame();
                break;
            case "PhomTimeDown":
                int orderThinkTime = dataObj.GetInt("OrderPlayer");
                // GetPlayerInRoomBy finds the seat whose thinking-time bar is restarted.
                PhomPlayer playerThinkTime = game.GetPlayerInRoomBy(orderThinkTime);
                int timeThink = dataObj.GetInt("TimeThink");
                // StartCountDown takes its length from GameConfig.RoomTime. The running bar stops
                // first.
                playerThinkTime.StopTimeToThink();
                playerThinkTime.StartCountDown();
                break;
            case "BPlayerBuzz":
                // Buzz carries no data, and only the alert is shown.
                game.phomAlertController.AlertBuzz();
                break;
        }
    }
}
