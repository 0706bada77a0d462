/*
 * Runs the client side of a Catte table. Start rebuilds the room from the join reply kept in
 * SmartFoxConnection.PersistentData, and each server response goes by command name, with this
 * table, to a new CatteSFSResponse. The button handlers only send requests through CatteSFSRequest
 * and change nothing locally. Within a round, SetBeginRound clears the strongest card,
 * SendNextPlayer passes the turn, and HitCard or ShowCard takes a card out of the hand. Every way
 * of ending a round goes through ShowMoney, which resets the table five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

/// <summary>
/// The Catte table, five seats. Slot 0 of objPlayers is the local player; a server seat goes to slot
/// CatteUtility.ParseOrderByMe(myOrder, seat). Cards are played in rounds: face up when they beat
/// the strongest card of the round, face down otherwise; the last rounds show the cards kept.
/// </summary>
public class GameCatte : GameManager
{
    /// <summary>
    /// Rounds below this value use the Hit button, and rounds from it on use the Show button: round
    /// 4 gives Hit, round 5 gives Show.
    /// </summary>
    const int SHOW_ROUND = 5;
    public static int myOrder;
    public static GameState gameState { get; set; }

    public List<CattePlayer> objPlayers;
    public AlertController catteAlertController;
    public GameObject prefabSFSResponse;
    public InviteJoinRoomControl prefabInviteJoinRoom;
    public GameObject objDeck;
    public Image imgRound;
    public GameObject btnStart;
    public GameObject btnReady;
    public GameObject btnHit;
    public GameObject btnShow;
    public GameObject[] objLocks;
    public Text txtMoneyRoom;
    public Sprite spWin;
    public Sprite spLose;
    /// <summary>
    /// Indexed by the white-win kind that the server sends to ShowWinWhite.
    /// </summary>
    public List<Sprite> spWhites;
    public Deck Deck = new Deck();
    /// <summary>
    /// Holds the card objects made for my hand; ResetGame destroys whatever is listed here.
    /// </summary>
    public List<CatteCard> cardOnTables = new List<CatteCard>();
    public int countLock;

    List<int> orderPlayings = new List<int>();
    /// <summary>
    /// Strongest card played in the current round. It is null at the round's start, so the first
    /// card played is always shown face up.
    /// </summary>
    CatteCard cardStrongest;
    /// <summary>
    /// Round number last set by SetBeginRound; SendNextPlayer reads it to choose between the Hit
    /// and Show buttons.
    /// </summary>
    int round;

    public int OrderHost { get; set; }

    void Start()
    {
        ISFSObject room = SmartFoxConnection.PersistentData;
        // Without a join reply there is no room to show, so the client goes back to the login
        // scene and Start stops here.
        if (room == null)
        {
            Application.LoadLevel("OptionLogin");
            return;
        }
        // Registers the response listener; GameManager.Update then delivers the queued events each
        // frame.
        CreateSFS();
        gameState = GameState.Idle;
        foreach (CattePlayer player in objPlayers)
        {
            player.CreatePlayer();
        }
        SetRoom(room.GetLong("Money"), room.GetInt("Time"));
        // The creator takes seat 0 and is host. A joiner reads IdUser, Order and PlayerState by
        // the same index i, so the three arrays must have equal length.
        if (room.GetBool("IsCreate"))
        {
            myOrder = 0;
            OrderHost = 0;
            PlayerJoinRoom(myOrder, GameConfig.User.IdUser);
        }
        else
        {
            myOrder = room.GetInt("OrderPlayer");
            OrderHost = room.GetInt("Host");
            string[] idUsers = room.GetUtfStringArray("IdUser");
            int[] orders = room.GetIntArray("Order");
            bool[] states = room.GetBoolArray("PlayerState");
            for (int i = 0; i < orders.Length; i++)
            {
                PlayerJoinRoom(orders[i], idUsers[i]);
                SetReady(orders[i], states[i]);
            }
            SetLockRoom(room.GetIntArray("IndexLock"));
            if (room.GetBool("isStartGame"))
            {
                gameState = GameState.Started;
            }
        }
        GetPlayerInRoomBy(OrderHost).SetPlayerIsHost();
        // The deck and the round marker stay hidden until a round begins.
        objDeck.SetActive(false);
        imgRound.gameObject.SetActive(false);
        SetPermision(myOrder == OrderHost);
        if (gameState == GameState.Started)
        {
            // The seat waits for the next round.
            HideAllButton();
        }
    }

    protected override void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = evt.Params["cmd"] as string;
        ISFSObject data = evt.Params["params"] as SFSObject;
        // A new CatteSFSResponse handles each event, together with this table.
        new CatteSFSResponse().ExcuteCMD(data, cmd, this);
    }

    public CattePlayer GetPlayerInRoomBy(int order)
    {
        // Empty slots are skipped, so a seat that has left never matches; the result is null when
        // none matches.
        return objPlayers.Find(p => !p.IsEmpty && p.Order == order);
    }

    public void PlayerJoinRoom(int order, string idUser)
    {
        CattePlayer player = objPlayers[CatteUtility.ParseOrderByMe(myOrder, order)];
        player.SetPlayer(idUser, order);
        player.objUI.SetActive(true);
        // User information is requested asynchronously; the reply arrives in GetInforUserCallback.
        QuaviNixControlLibs.getInstance().GetUserInformation(idUser, GetInforUserCallback, this);
    }

    /// <summary>
    /// The requests of all seats share one callback, so the reply finds its seat by its id.
    /// </summary>
    void GetInforUserCallback(bool success, JSON json)
    {
        if (!success)
        {
            return;
        }
        // The externalid field of the reply picks the slot; a reply for a seat that has since left
        // is dropped.
        CattePlayer player = objPlayers.Find(p => !p.IsEmpty && p.IdUser == json.ToString("externalid"));
        if (player != null)
        {
            player.SetInforUserCallback(success, json);
        }
    }

    public void PlayerLeaveRoom(int order)
    {
        CattePlayer player = GetPlayerInRoomBy(order);
        player.HideAllCard();
        player.Reset();
        player.CreatePlayer();
        // IsEmpty is set only after the slot is cleared and re-created.
        player.IsEmpty = true;
    }

    /// <summary>
    /// My one raised card, or null.
    /// </summary>
    CatteCard RaisedCard()
    {
        // Only my own hand is searched. Zero or two raised cards both give null, so Hit and Show
        // then send nothing.
        List<CatteCard> cards = GetPlayerInRoomBy(myOrder).CardInHands.FindAll(c => c.ready);
        return cards.Count == 1 ? cards[0] : null;
    }

    public void OnClickReady()
    {
        CatteSFSRequest.SendReady(myOrder);
    }

    public void OnClickStart()
    {
        CatteSFSRequest.SendStartGame();
    }

    public void OnClickHit()
    {
        CatteCard card = RaisedCard();
        if (card != null)
        {
            // Only the id is sent; the card stays in my hand until HitCard removes it.
            CatteSFSRequest.SendHitCard(myOrder, card.Id);
        }
    }

    public void OnClickShow()
    {
        CatteCard card = RaisedCard();
        if (card != null)
        {
            CatteSFSRequest.SendShowCard(myOrder, card.Id);
        }
    }

    public void OnClickLeave()
    {
        CatteSFSRequest.SendLeaveRoom(GameConfig.User.IdUser);
    }

    public void OnClickBuzz()
    {
        CatteSFSRequest.SendBuzz();
    }

    public void SetReady(int order, bool state)
    {
        GetPlayerInRoomBy(order).SetPlayerState(state);
    }

    public void UnReadyAll()
    {
        foreach (CattePlayer player in objPlayers)
        {
            // The host keeps its state; only the other occupied seats drop back to not ready.
            if (!player.IsEmpty && player.Order != OrderHost)
            {
                player.SetPlayerState(false);
            }
        }
    }

    /// <summary>
    /// The host's start button, or the ready button of the others, between rounds.
    /// </summary>
    public void SetPermision(bool isHost)
    {
        // Hiding every button first means the Hit and Show buttons of a round never stay on
        // between rounds.
        HideAllButton();
        btnStart.SetActive(isHost);
        btnReady.SetActive(!isHost);
    }

    public void HideAllButton()
    {
        btnStart.SetActive(false);
        btnReady.SetActive(false);
        btnHit.SetActive(false);
        btnShow.SetActive(false);
    }

    public void SetLockRoom(int[] indexLock)
    {
        // Every lock is cleared first, so an empty array unlocks all seats and sets countLock to
        // 0.
        countLock = indexLock.Length;
        for (int i = 0; i < objLocks.Length; i++)
        {
            objLocks[i].SetActive(false);
        }
        foreach (int order in indexLock)
        {
            objLocks[CatteUtility.ParseOrderByMe(myOrder, order)].SetActive(true);
        }
    }

    public void SetRoom(long money, int time)
    {
        GameConfig.RoomMoney = money;
        GameConfig.RoomTime = time;
        txtMoneyRoom.text = Utility.ConvertMoneyFormat(money);
    }

    /// <summary>
    /// The round starts for the seats in orders; my cards go to my hand.
    /// </summary>
    public void StartGame(int[] cards, int orderFirstGo, int[] orders)
    {
        gameState = GameState.Started;
        // Copied, so later changes to the array passed in do not touch the round's seats.
        orderPlayings = new List<int>(orders);
        HideAllButton();
        foreach (CattePlayer player in objPlayers)
        {
            if (!player.IsEmpty)
            {
                player.Reset();
                // live marks a seat dealt into this round; seated players outside orders are shown
                // as inactive.
                player.live = orderPlayings.Contains(player.Order);
                player.ActivePlayer(player.live);
            }
        }
        CattePlayer me = GetPlayerInRoomBy(myOrder);
        foreach (int id in cards)
        {
            // Each id becomes a new card cloned from me.objCard and parented without keeping its
            // world position. Number, suit and face are copied from the deck entry with that id.
            CatteCard card = Instantiate(me.objCard);
            card.transform.SetParent(me.objCardInHands.transform, false);
            card.Id = id;
            card.Number = Deck.Cards[id].Number;
            card.Suite = Deck.Cards[id].Suite;
            card.Image = Deck.Cards[id].Image;
            card.GetComponent<Image>().sprite = card.Image;
            me.CardInHands.Add(card);
            // Added to both lists: to the hand for play, and to cardOnTables so that ResetGame
            // destroys it.
            cardOnTables.Add(card);
        }
        // The same argument, 60, is passed wherever a hand is laid out again.
        me.ChangePositionCard(me.CardInHands, 60);
    }

    public void StartDealCard()
    {
        objDeck.SetActive(true);
        // Every playing seat starts its deal in the same frame.
        foreach (int order in orderPlayings)
        {
            GetPlayerInRoomBy(order).Deal();
        }
    }

    public void SetPlayerFirstGo(int order, int round)
    {
        // Starting the first round is handled the same way as any later round.
        SetBeginRound(order, round);
    }

    /// <summary>
    /// A new round: nothing to follow yet, and the first player's turn.
    /// </summary>
    public void SetBeginRound(int order, int round)
    {
        this.round = round;
        // Clearing the strongest card makes the next card played lie face up.
        cardStrongest = null;
        imgRound.gameObject.SetActive(true);
        imgRound.transform.GetComponentInChildren<Text>().text = round.ToString();
        SendNextPlayer(order);
    }

    /// <summary>
    /// The seat's turn and its timer; my turn shows the button of this round.
    /// </summary>
    public void SendNextPlayer(int order)
    {
        foreach (CattePlayer player in objPlayers)
        {
            // Every timer is stopped before the new one starts, so only one seat counts down at a
            // time.
            player.StopTimeToThink();
        }
        GetPlayerInRoomBy(order).StartTimeToThink();
        // Neither button shows during another seat's turn.
        btnHit.SetActive(order == myOrder && round < SHOW_ROUND);
        btnShow.SetActive(order == myOrder && round >= SHOW_ROUND);
    }

    /// <summary>
    /// A played card lies face up when it beats the strongest card of the round, face down
    /// otherwise.
    /// </summary>
    public void HitCard(int order, int idCard)
    {
        // This copy of the deck card serves only for the comparison and as the new strongest card;
        // the player is handed the deck card itself.
        CatteCard card = new CatteCard(Deck.Cards[idCard]);
        // CheckStronger gets the current strongest card first and the new card second, and true
        // means face up. When no strongest card exists yet, show is true without the check being
        // made.
        bool show = cardStrongest == null || CatteUtility.CheckStronger(cardStrongest, card);
        if (show)
        {
            cardStrongest = card;
        }
        CattePlayer player = GetPlayerInRoomBy(order);
        player.HitCard(Deck.Cards[idCard], show);
        // The card leaves the hand only after it has been placed on the table.
        RemoveFromHand(player, idCard);
    }

    public void ShowCard(int order, int idCard)
    {
        CattePlayer player = GetPlayerInRoomBy(order);
        player.ShowCard(Deck.Cards[idCard]);
        RemoveFromHand(player, idCard);
    }

    void RemoveFromHand(CattePlayer player, int idCard)
    {
        // A card not found in the hand leaves the hand untouched. Otherwise it is removed,
        // destroyed, and the hand is laid out again.
        CatteCard card = player.CardInHands.Find(c => c.Id == idCard);
        if (card != null)
        {
            player.CardInHands.Remove(card);
            Destroy(card.gameObject);
            player.ChangePositionCard(player.CardInHands, 60);
        }
    }

    /// <summary>
    /// Each hidden card turned, the strongest marked on the winner, and every seat's money.
    /// </summary>
    public void ShowResult(int[] orders, int[] idCards, int orderWin, long[] money)
    {
        for (int i = 0; i < orders.Length; i++)
        {
            CattePlayer player = GetPlayerInRoomBy(orders[i]);
            // idCards is read by the same index as orders, so each seat turns over its own hidden
            // card.
            player.ShowCardHide(Deck.Cards[idCards[i]], orders[i] == orderWin);
        }
        // The win or loss and the money are shown after the hidden cards are turned over.
        ShowMoney(orders, money, orderWin);
    }

    public void ShowKillAll(int[] orders, long[] money, int orderWin)
    {
        // Shows only the win or loss and the money, with no cards turned over.
        ShowMoney(orders, money, orderWin);
    }

    public void SetPlayerWin(int order, long money)
    {
        // One-element arrays send a lone winner through the same ShowMoney path as a full result.
        ShowMoney(new int[] { order }, new long[] { money }, order);
    }

    public void ShowWinWhite(int orderWin, int[] orders, int[] idWhite, long[] money)
    {
        // The winner's position in orders picks its entry in idWhite, and that entry picks the
        // sprite. Example: orders {2,0,3} with orderWin 0 gives idWhite[1].
        GetPlayerInRoomBy(orderWin).SetWhite(spWhites[idWhite[System.Array.IndexOf(orders, orderWin)]]);
        ShowMoney(orders, money, orderWin);
    }

    /// <summary>
    /// Win or loss with its money on each seat; the table is reset after a while.
    /// </summary>
    void ShowMoney(int[] orders, long[] money, int orderWin)
    {
        gameState = GameState.End;
        // The state is set to End and the buttons are hidden first, so no move button stays on
        // while results show.
        HideAllButton();
        for (int i = 0; i < orders.Length; i++)
        {
            CattePlayer player = GetPlayerInRoomBy(orders[i]);
            player.StopTimeToThink();
            // Only orderWin gets the win sprite. The sign of money gives win or loss and its
            // absolute value the amount: -300 shows as a loss of 300.
            player.SetResult(orders[i] == orderWin ? spWin : spLose);
            player.SetWinLose(System.Math.Abs(money[i]), money[i] > 0);
            player.ShowAlertMoney(System.Math.Abs(money[i]), money[i] > 0);
        }
        // Runs as a coroutine, so the reset waits without blocking the frame.
        StartCoroutine(ResetGame());
    }

    IEnumerator ResetGame()
    {
        // The results stay on screen for five seconds before the table is cleared.
        yield return new WaitForSeconds(5);
        foreach (CatteCard card in cardOnTables)
        {
            Destroy(card.gameObject);
        }
        cardOnTables.Clear();
        foreach (CattePlayer player in objPlayers)
        {
            player.Reset();
            // Every slot is made active again for the next round.
            player.ActivePlayer(true);
        }
        objDeck.SetActive(false);
        imgRound.gameObject.SetActive(false);
        gameState = GameState.Idle;
        // The host mark is set again, because each seat was reset just above.
        GetPlayerInRoomBy(OrderHost).SetPlayerIsHost();
        SetPermision(myOrder == OrderHost);
    }
}
