/*
 * Runs the client side of a Phom table. Start rebuilds the room from the join reply kept in
 * SmartFoxConnection.PersistentData, and each server response goes, with this table, to a new
 * PhomSFSResponse. Occupied seats are kept in playerInRooms and the round's seats in
 * PlayerPlayings, so lookups by server order search those lists rather than every slot. The local
 * player, reached through Me(), checks a move such as eating, playing or making a phom before a
 * request goes out through PhomRequest. Turn hides every button before the caller shows the one
 * for my move, and every result method ends in ShowMoney.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

/// <summary>
/// The Phom table, four seats. Slot 0 of objPlayers is the local player, who holds real cards; a
/// server seat goes to slot (seat - myOrder + 4) % 4.
/// </summary>
public class GamePhom : GameManager
{
    public static int myOrder;
    public static GameState gameState { get; set; }

    public List<PhomPlayer> objPlayers;
    public AlertController phomAlertController;
    public GameObject prefabSFSResponse;
    public InviteJoinRoomControl prefabInviteJoinRoom;
    public GameObject objDeck;
    public Image imgRound;
    public GameObject btnStart;
    public GameObject btnReady;
    public GameObject btnTake;
    public GameObject btnHit;
    public GameObject[] objLocks;
    public Text txtMoneyRoom;
    public Sprite spWin;
    public Sprite spLose;
    public Sprite spFire;
    public Sprite spU;
    public Sprite spDen;
    public List<Sprite> spRanks;
    public Deck Deck = new Deck();
    /// <summary>
    /// Cards listed here are destroyed by ResetGame.
    /// </summary>
    public List<PhomCard> cardOnTables = new List<PhomCard>();
    /// <summary>
    /// Occupied seats in join order. PlayerLeaveRoom removes a seat from it, and every lookup by
    /// order searches this list.
    /// </summary>
    public List<PhomPlayer> playerInRooms = new List<PhomPlayer>();
    /// <summary>
    /// Seats in the current round, in the order the server listed them; they are dealt in this
    /// order.
    /// </summary>
    public List<PhomPlayer> PlayerPlayings = new List<PhomPlayer>();
    public int countLock;

    public int OrderHost { get; set; }
    public int OrderFirstGo { get; set; }
    /// <summary>
    /// Seat whose last played card OnClickCatch tries to eat; set by NextPlayer.
    /// </summary>
    public int OrderPlayerPrev { get; set; }

    void Start()
    {
        ISFSObject room = SmartFoxConnection.PersistentData;
        if (room == null)
        {
            // Without a join reply there is no room to show, so the client goes back to the login
            // scene and Start stops here.
            Application.LoadLevel("OptionLogin");
            return;
        }
        CreateSFS();
        gameState = GameState.Idle;
        foreach (PhomPlayer player in objPlayers)
        {
            player.CreatePlayer();
            // Every slot stays hidden until a player joins it.
            player.objUI.SetActive(false);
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
        // The host must already be in playerInRooms, since the lookup result is used without a
        // null check.
        GetPlayerInRoomBy(OrderHost).SetPlayerIsHost();
        objDeck.SetActive(false);
        imgRound.gameObject.SetActive(false);
        SetPermision(myOrder == OrderHost);
    }

    protected override void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = evt.Params["cmd"] as string;
        ISFSObject data = evt.Params["params"] as SFSObject;
        // A new PhomSFSResponse handles each event by command name, together with this table.
        new PhomSFSResponse().ExcuteCMD(data, cmd, this);
    }

    public PhomPlayer GetPlayerInRoomBy(int order)
    {
        // The result is null when no seat in the room has that order.
        return playerInRooms.Find(p => p.Order == order);
    }

    PhomMyPlayer Me()
    {
        // The cast holds only while slot 0 in the scene is a PhomMyPlayer.
        return (PhomMyPlayer)objPlayers[0];
    }

    public void PlayerJoinRoom(int order, string idUser)
    {
        // Example: with myOrder 2, seat 2 goes to slot 0, seat 3 to slot 1, and seat 1 to slot (1
        // - 2 + 4) % 4 = 3. Adding 4 keeps the result from going negative.
        PhomPlayer player = objPlayers[(order - myOrder + 4) % 4];
        player.SetPlayer(idUser, order);
        player.objUI.SetActive(true);
        QuaviNixControlLibs.getInstance().GetUserInformation(idUser, GetInforUserCallback, this);
        // Added only after the request is sent; GetInforUserCallback searches this list when the
        // reply arrives.
        playerInRooms.Add(player);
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
        // The externalid field of the reply picks the seat; a reply for a seat that has since left
        // finds nothing and is dropped.
        PhomPlayer player = playerInRooms.Find(p => p.IdUser == json.ToString("externalid"));
        if (player != null)
        {
            player.SetInforUserCallback(success, json);
        }
    }

    public void PlayerLeaveRoom(int order)
    {
        PhomPlayer player = GetPlayerInRoomBy(order);
        // Removed from both lists first, so later lookups for this order return null and the seat
        // leaves the round's list.
        playerInRooms.Remove(player);
        PlayerPlayings.Remove(player);
        player.ResetPlayer();
        player.CreatePlayer();
        player.ClearUserInfo();
        player.objUI.SetActive(false);
        // The slot is emptied and hidden, ready for the next player mapped to it.
        player.IsEmpty = true;
    }

    public void SetReady(int order, bool state)
    {
        GetPlayerInRoomBy(order).SetPlayerState(state);
    }

    public void UnReadyAll()
    {
        foreach (PhomPlayer player in playerInRooms)
        {
            // The host keeps its state; every other seated player drops back to not ready.
            if (player.Order != OrderHost)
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
        // Hiding every button first means no round button stays on between rounds.
        HideAllButton();
        btnStart.SetActive(isHost);
        btnReady.SetActive(!isHost);
    }

    public void HideAllButton()
    {
        btnStart.SetActive(false);
        btnReady.SetActive(false);
        btnTake.SetActive(false);
        btnHit.SetActive(false);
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
            // Uses the same seat-to-slot formula as PlayerJoinRoom.
            objLocks[(order - myOrder + 4) % 4].SetActive(true);
        }
    }

    public void SetRoom(long money, int time)
    {
        GameConfig.RoomMoney = money;
        GameConfig.RoomTime = time;
        txtMoneyRoom.text = Utility.ConvertMoneyFormat(money);
    }

    /// <summary>
    /// The round starts for the seats in orders; my cards are made, face down until the deal.
    /// </summary>
    public void StartGame(int[] idCards, int orderFirstGo, int[] orders)
    {
        gameState = GameState.Started;
        OrderFirstGo = orderFirstGo;
        HideAllButton();
        // A new list is built for each round, in the order of orders.
        PlayerPlayings = new List<PhomPlayer>();
        foreach (PhomPlayer player in playerInRooms)
        {
            player.ResetPlayer();
            // IndexOf returns -1 for a seat not in orders, and that seat is then shown as
            // inactive.
            player.ActivePlayer(System.Array.IndexOf(orders, player.Order) >= 0);
        }
        foreach (int order in orders)
        {
            PlayerPlayings.Add(GetPlayerInRoomBy(order));
        }
        // Only my own hand is built from card ids.
        Me().CreateCardInHands(idCards);
    }

    public void StartDealCard()
    {
        objDeck.SetActive(true);
        StartCoroutine(DealCard());
    }

    IEnumerator DealCard()
    {
        // Every playing seat starts its deal in the same frame; one second later, DealCardDone
        // finishes my hand.
        foreach (PhomPlayer player in PlayerPlayings)
        {
            player.Deal();
        }
        yield return new WaitForSeconds(1);
        Me().DealCardDone();
    }

    public void SetRound(int round)
    {
        imgRound.gameObject.SetActive(true);
        // The round number is shown as text on the round marker.
        imgRound.transform.GetComponentInChildren<Text>().text = round.ToString();
    }

    /// <summary>
    /// The first player holds one card more and begins by playing one.
    /// </summary>
    public void SetPlayerFirstGo(int order)
    {
        OrderFirstGo = order;
        Turn(order);
        // Turn has just hidden every button, so the first player gets Hit without Take.
        btnHit.SetActive(order == myOrder);
    }

    /// <summary>
    /// The next seat's turn: it draws, or eats the card just played, then plays one.
    /// </summary>
    public void NextPlayer(int order, int orderPlayerPrev)
    {
        // Stored for OnClickCatch, which eats from this seat's played cards.
        OrderPlayerPrev = orderPlayerPrev;
        Turn(order);
        // Every other seat's turn begins with Take; Hit comes later, in TakeCard.
        btnTake.SetActive(order == myOrder);
    }

    void Turn(int order)
    {
        foreach (PhomPlayer player in playerInRooms)
        {
            player.StopTimeToThink();
        }
        // Hides every button, so the caller's SetActive right after this decides which single
        // button shows.
        HideAllButton();
        GetPlayerInRoomBy(order).StartCountDown();
    }

    public void TakeCard(int order, int idCard)
    {
        GetPlayerInRoomBy(order).Take(Deck.Cards[idCard]);
        btnTake.SetActive(false);
        btnHit.SetActive(order == myOrder);
    }

    public void HitCard(int order, int idCard)
    {
        GetPlayerInRoomBy(order).Hit(Deck.Cards[idCard]);
        // Once a card is played, the turn's move is over.
        btnHit.SetActive(false);
    }

    /// <summary>
    /// The eater takes the card the other seat played last, into a phom with its own cards; both
    /// see their money change.
    /// </summary>
    public void CatchCard(int orderCatch, int orderBeCatch, long moneyAdd, long moneySub, int[] idCards)
    {
        PhomPlayer victim = GetPlayerInRoomBy(orderBeCatch);
        // The eaten card is the last one in the victim's played cards; it is taken off that list
        // before the eater gets it.
        PhomCard card = victim.CardHits.Cards[victim.CardHits.Cards.Count - 1];
        victim.CardHits.Cards.Remove(card);
        PhomPlayer eater = GetPlayerInRoomBy(orderCatch);
        if (eater == Me())
        {
            // My cards whose ids are in idCards join the eaten card. Its own id is left out so
            // that card is not counted twice.
            Me().Catch(card, Me().CardInHands.Cards.FindAll(c => c.id != card.id && System.Array.IndexOf(idCards, c.id) >= 0));
            btnTake.SetActive(false);
            // After eating, my next move is to play a card.
            btnHit.SetActive(true);
        }
        else
        {
            eater.Catch(card);
        }
        // moneyAdd shows as the eater's gain and moneySub as the victim's loss.
        eater.ShowAlertMoney(moneyAdd, true);
        victim.ShowAlertMoney(moneySub, false);
    }

    List<PhomCard> RaisedCards()
    {
        // Cards raised by a click carry the ready flag.
        return Me().CardInHands.Cards.FindAll(c => c.ready);
    }

    static int[] Ids(List<PhomCard> cards)
    {
        // Ids in the list's order.
        return cards.ConvertAll(c => c.id).ToArray();
    }

    public void OnClickReady()
    {
        PhomRequest.SendReady(myOrder);
    }

    public void OnClickStart()
    {
        PhomRequest.SendStartGame();
    }

    public void OnClickTake()
    {
        PhomRequest.SendTakeCard(myOrder);
    }

    /// <summary>
    /// Eats the card the previous seat played last, into the meld of my cards it completes.
    /// </summary>
    public void OnClickCatch()
    {
        List<PhomCard> hits = GetPlayerInRoomBy(OrderPlayerPrev).CardHits.Cards;
        // With no played cards at the previous seat there is nothing to eat. CanCatch returns the
        // meld the card completes, or null, and null sends nothing.
        PhomHand hand = hits.Count > 0 ? Me().CanCatch(hits[hits.Count - 1]) : null;
        if (hand != null)
        {
            PhomRequest.SendCatchCard(Ids(hand.Cards), myOrder);
        }
    }

    /// <summary>
    /// Plays the one raised card.
    /// </summary>
    public void OnClickHit()
    {
        List<PhomCard> cards = RaisedCards();
        // Exactly one card must be raised, and Me() must allow it to be played; otherwise nothing
        // is sent.
        if (cards.Count == 1 && Me().CanHit(cards[0].id))
        {
            PhomRequest.SendHitCard(myOrder, cards[0].id);
        }
    }

    /// <summary>
    /// Registers the raised cards as a meld.
    /// </summary>
    public void OnClickCreatePhom()
    {
        PhomHand hand = new PhomHand(RaisedCards());
        // The raised cards are sent only if Me() accepts them as a phom.
        if (Me().CanCreatePhom(hand))
        {
            PhomRequest.SendCreatePhom(Ids(hand.Cards), myOrder);
        }
    }

    public void OnClickShowPhom()
    {
        PhomRequest.SendShowPhom(myOrder);
    }

    public void OnClickSendCard()
    {
        // Nothing is sent unless Me() allows the cards to be sent.
        if (Me().CanSendCard())
        {
            PhomRequest.SendSendCard(myOrder);
        }
    }

    public void OnClickLeave()
    {
        PhomRequest.SendLeaveRoom(GameConfig.User.IdUser);
    }

    public void OnClickBuzz()
    {
        PhomRequest.SendBuzz();
    }

    public void CreatePhom(int[] idCards)
    {
        // Picks my own card objects by id, so the phom holds the cards already in my hand.
        Me().CreatePhom(Me().CardInHands.Cards.FindAll(c => System.Array.IndexOf(idCards, c.id) >= 0));
    }

    List<PhomCard> Cards(int[] idCards)
    {
        List<PhomCard> cards = new List<PhomCard>();
        foreach (int id in idCards)
        {
            // New PhomCard copies of the deck entries, one per id and in the same order; used for
            // any seat's cards that are shown.
            cards.Add(new PhomCard(Deck.Cards[id]));
        }
        return cards;
    }

    public void ShowPhom(int order, List<int[]> idCards)
    {
        List<PhomHand> hands = new List<PhomHand>();
        foreach (int[] ids in idCards)
        {
            // Each id array becomes one meld.
            hands.Add(new PhomHand(Cards(ids)));
        }
        GetPlayerInRoomBy(order).ShowPhom(hands);
    }

    public void SendCard(int order, int[] idCards)
    {
        GetPlayerInRoomBy(order).Send(Cards(idCards));
    }

    public void SetPlayerFire(int order)
    {
        PhomPlayer player = GetPlayerInRoomBy(order);
        // The isFire flag marks the seat, and the fire sprite shows it.
        player.isFire = true;
        player.ShowFire(spFire);
    }

    public void PrepareShowCard(int[] orders)
    {
        foreach (int order in orders)
        {
            GetPlayerInRoomBy(order).PrepareShowCard();
        }
    }

    public void ShowCard(int order, int[] idCards)
    {
        GetPlayerInRoomBy(order).ShowCard(Cards(idCards));
    }

    public void ShowAllFire(int[] orders, int orderWin, long[] money)
    {
        for (int i = 0; i < orders.Length; i++)
        {
            PhomPlayer player = GetPlayerInRoomBy(orders[i]);
            // The winner gets the win sprite, and every other seat listed gets the fire sprite.
            if (orders[i] == orderWin)
            {
                player.SetResult(spWin);
            }
            else
            {
                player.ShowFire(spFire);
            }
        }
        ShowMoney(orders, money);
    }

    public void ShowResult(int[] orders, int[] ranks, int[] scores, long[] money)
    {
        for (int i = 0; i < orders.Length; i++)
        {
            PhomPlayer player = GetPlayerInRoomBy(orders[i]);
            // Ranks start at 1: rank 1 shows spRanks[0], and rank 4 shows spRanks[3].
            player.SetResult(spRanks[ranks[i] - 1]);
            player.SetScore(scores[i]);
        }
        ShowMoney(orders, money);
    }

    /// <summary>
    /// U: the winner's phoms take the round; the seat that must pay for all (đền) is marked.
    /// </summary>
    public void ShowU(int[] orders, long[] money, int orderU, bool isDen, int orderDen)
    {
        GetPlayerInRoomBy(orderU).SetResult(spU);
        if (isDen)
        {
            // The paying seat is marked only when isDen is true; orderDen is ignored otherwise.
            GetPlayerInRoomBy(orderDen).SetResult(spDen);
        }
        ShowMoney(orders, money);
    }

    public void SetPlayerWin(int order, long money)
    {
        GetPlayerInRoomBy(order).SetResult(spWin);
        // One-element arrays send a lone winner through the same money path.
        ShowMoney(new int[] { order }, new long[] { money });
    }

    void ShowMoney(int[] orders, long[] money)
    {
        for (int i = 0; i < orders.Length; i++)
        {
            PhomPlayer player = GetPlayerInRoomBy(orders[i]);
            // Timers stop and the money shows, but gameState and the table stay as they are until
            // ResetGame is called.
            player.StopTimeToThink();
            // The sign of money gives win or loss and its absolute value the amount: -2000 shows
            // as a loss of 2000.
            player.SetWinLose(System.Math.Abs(money[i]), money[i] > 0);
            player.ShowAlertMoney(System.Math.Abs(money[i]), money[i] > 0);
        }
    }

    public void ResetGame()
    {
        // Destroys every card listed in cardOnTables, then empties the list.
        foreach (PhomCard card in cardOnTables)
        {
            Destroy(card.gameObject);
        }
        cardOnTables.Clear();
        foreach (PhomPlayer player in playerInRooms)
        {
            player.ResetPlayer();
            player.ActivePlayer(true);
        }
        // PlayerPlayings is emptied, while playerInRooms keeps the seated players for the next
        // round.
        PlayerPlayings.Clear();
        objDeck.SetActive(false);
        imgRound.gameObject.SetActive(false);
        gameState = GameState.Idle;
        // The host mark is set again, because each seat was reset just above.
        GetPlayerInRoomBy(OrderHost).SetPlayerIsHost();
        SetPermision(myOrder == OrderHost);
    }
}
