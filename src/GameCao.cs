/*
 * Runs the client side of a Cao table. Start rebuilds the room from the join reply kept in
 * SmartFoxConnection.PersistentData. After that, each server response goes by command name,
 * together with this table, to a new CaoSFSResponse. Seats are looked up by server order among
 * occupied slots, so most methods take a seat number rather than a slot index. ShowResult and
 * ShowWin both end in ResetGame after a delay, which returns the table to Idle. myOrder and
 * gameState are static, so they are shared with any code that reads GameCao directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

/// <summary>
/// The three-card table (Cao), five seats. Slot 0 of objPlayers is the local player; a server seat
/// goes to slot CaoUtility.ParseOrderByMe(myOrder, seat).
/// </summary>
public class GameCao : GameManager
{
    /// <summary>
    /// Static, so it stays readable from other classes until the next table's Start sets it again.
    /// </summary>
    public static int myOrder;
    public static GameState gameState;

    public List<CaoPlayer> objPlayers;
    public AlertController caoAlertController;
    public GameObject prefabSFSResponse;
    public InviteJoinRoomControl prefabInviteJoinRoom;
    public GameObject btnStart;
    public GameObject btnReady;
    public GameObject btnFlipAll;
    public GameObject[] objLocks;
    public Text txtMoneyRoom;
    public Sprite spWin;
    public Sprite spLose;
    public Deck Deck = new Deck();
    /// <summary>
    /// ResetGame destroys every card object listed here; cards never added here are not removed by
    /// it.
    /// </summary>
    public List<CaoCard> cardOnTables = new List<CaoCard>();
    /// <summary>
    /// Number of locked seats, as last set by SetLockRoom.
    /// </summary>
    public int countLock;

    /// <summary>
    /// Seats dealt into the current round, in the server's order; DealCard deals and finishes in
    /// this order.
    /// </summary>
    List<int> orderPlayings = new List<int>();

    public int OrderHost { get; set; }

    void Start()
    {
        ISFSObject room = SmartFoxConnection.PersistentData;
        // Without a join reply there is no room to show, so the client goes back to the login
        // scene and nothing else in Start runs.
        if (room == null)
        {
            Application.LoadLevel("OptionLogin");
            return;
        }
        // Registers the response listener; GameManager.Update then delivers the queued events each
        // frame.
        CreateSFS();
        gameState = GameState.Idle;
        // Every slot is prepared as empty first; PlayerJoinRoom later fills only the occupied
        // ones.
        foreach (CaoPlayer player in objPlayers)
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
        // The host's seat must be occupied, because the lookup result is used without a null
        // check.
        GetPlayerInRoomBy(OrderHost).SetPlayerIsHost();
        SetPermision(myOrder == OrderHost);
        if (gameState == GameState.Started)
        {
            // The seat waits for the next round.
            btnReady.SetActive(false);
        }
    }

    protected override void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = evt.Params["cmd"] as string;
        ISFSObject data = evt.Params["params"] as SFSObject;
        // The command name and its params go, with this table, to a new CaoSFSResponse for each
        // event.
        new CaoSFSResponse().ExcuteCMD(data, cmd, this);
    }

    public CaoPlayer GetPlayerInRoomBy(int order)
    {
        // Empty slots are skipped, so a seat that has left never matches; the result is null when
        // no occupied slot has this order.
        return objPlayers.Find(p => !p.IsEmpty && p.Order == order);
    }

    public void PlayerJoinRoom(int order, string idUser)
    {
        // The slot is chosen relative to my own seat, so each client places the same server seat
        // in its own slot.
        CaoPlayer player = objPlayers[CaoUtility.ParseOrderByMe(myOrder, order)];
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
        // The externalid field of the reply picks the slot. A reply for a seat that left in the
        // meantime finds no slot and is dropped.
        CaoPlayer player = objPlayers.Find(p => !p.IsEmpty && p.IdUser == json.ToString("externalid"));
        if (player != null)
        {
            player.SetInforUserCallback(success, json);
        }
    }

    public void PlayerLeaveRoom(int order)
    {
        CaoPlayer player = GetPlayerInRoomBy(order);
        // IsEmpty is set only after the slot's cards are hidden and the slot is reset and
        // re-created.
        player.HideAllCard();
        player.Reset();
        player.CreatePlayer();
        player.IsEmpty = true;
    }

    public void SetReady(int order, bool state)
    {
        GetPlayerInRoomBy(order).SetPlayerState(state);
    }

    public void UnReadyAll()
    {
        foreach (CaoPlayer player in objPlayers)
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
        btnStart.SetActive(isHost);
        btnReady.SetActive(!isHost);
        // The flip-all button stays hidden between rounds; DealCard shows it again.
        btnFlipAll.SetActive(false);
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
            objLocks[CaoUtility.ParseOrderByMe(myOrder, order)].SetActive(true);
        }
    }

    public void SetRoom(long money, int time)
    {
        GameConfig.RoomMoney = money;
        GameConfig.RoomTime = time;
        txtMoneyRoom.text = Utility.ConvertMoneyFormat(money);
    }

    /// <summary>
    /// The round starts for the seats in orders; the others watch it.
    /// </summary>
    public void StartGame(int[] orders)
    {
        gameState = GameState.Started;
        // A copy of orders, so later changes to the array passed in do not change the deal.
        orderPlayings = new List<int>(orders);
        btnStart.SetActive(false);
        btnReady.SetActive(false);
        foreach (CaoPlayer player in objPlayers)
        {
            if (!player.IsEmpty)
            {
                player.Reset();
                // Seated players who are not in orders are shown as inactive for this round.
                player.ActivePlayer(orderPlayings.Contains(player.Order));
            }
        }
    }

    public void StartDealCard()
    {
        StartCoroutine(DealCard());
    }

    /// <summary>
    /// Three cards to each seat in the round, one round of seats after another; a seat left
    /// during the deal is passed over.
    /// </summary>
    IEnumerator DealCard()
    {
        // Example: with three seats in the round there are nine deals, each followed by
        // TIME_CARD_DEAL. Card index 0 goes to every seat, then index 1, then index 2.
        for (int index = 0; index < 3; index++)
        {
            foreach (int order in orderPlayings)
            {
                CaoPlayer player = GetPlayerInRoomBy(order);
                // A seat gone during the deal is skipped, but the wait after it still runs, so the
                // deal's pace stays the same.
                if (player != null)
                {
                    player.Deal(index);
                }
                yield return new WaitForSeconds(CaoConstants.TIME_CARD_DEAL);
            }
        }
        yield return new WaitForSeconds(CaoConstants.TIME_DEAL);
        foreach (int order in orderPlayings)
        {
            CaoPlayer player = GetPlayerInRoomBy(order);
            if (player != null)
            {
                player.DealCardDone();
            }
        }
        // Only a seat dealt into the round gets the flip-all button.
        btnFlipAll.SetActive(orderPlayings.Contains(myOrder));
    }

    public void FlipCard(int index, int idCard, int order)
    {
        GetPlayerInRoomBy(order).FlipCard(idCard, index);
    }

    public void FlipAllCard(int[] idCards, int order)
    {
        GetPlayerInRoomBy(order).FlipAllCard(idCards);
    }

    /// <summary>
    /// Every hand turned over with its score, the win or loss and its money; the table is reset
    /// after a while. A seat dealt before I joined holds no cards here and shows only its result.
    /// </summary>
    public IEnumerator ShowResult(int[] orders, List<int[]> cards, int[] results, long[] money)
    {
        gameState = GameState.End;
        btnFlipAll.SetActive(false);
        for (int i = 0; i < orders.Length; i++)
        {
            CaoPlayer player = GetPlayerInRoomBy(orders[i]);
            // orders, cards, results and money are all read by the same index i.
            if (player.CardInHands.Count > 0)
            {
                player.FlipAllCard(cards[i]);
                player.ShowScore();
            }
            if (player is CaoMyPlayer)
            {
                ((CaoMyPlayer)player).ShowCard();
            }
            // results[i] above zero gives the win sprite. The sign of money gives win or loss and
            // its absolute value the amount, so -500 shows as a loss of 500.
            player.SetResult(results[i] > 0 ? spWin : spLose);
            player.SetWinLose(System.Math.Abs(money[i]), money[i] > 0);
            player.ShowAlertMoney(System.Math.Abs(money[i]), money[i] > 0);
        }
        // Runs only when started as a coroutine; the results stay on screen for five seconds
        // before ResetGame.
        yield return new WaitForSeconds(5);
        ResetGame();
    }

    /// <summary>
    /// The seat left alone in the round wins it.
    /// </summary>
    public void ShowWin(int order, long money)
    {
        CaoPlayer player = GetPlayerInRoomBy(order);
        player.SetResult(spWin);
        player.ShowAlertMoney(money, true);
        // A lone winner's table resets after three seconds instead of five.
        StartCoroutine(ResetAfter(3));
    }

    IEnumerator ResetAfter(float time)
    {
        yield return new WaitForSeconds(time);
        ResetGame();
    }

    void ResetGame()
    {
        // Destroys every card listed in cardOnTables, then empties the list.
        foreach (CaoCard card in cardOnTables)
        {
            Destroy(card.gameObject);
        }
        cardOnTables.Clear();
        foreach (CaoPlayer player in objPlayers)
        {
            player.Reset();
            player.ActivePlayer(true);
            // Every slot is made active again, but its UI shows only if a player sits in it.
            player.objUI.SetActive(!player.IsEmpty);
        }
        gameState = GameState.Idle;
        // The host mark is set again, because each slot was reset just above.
        GetPlayerInRoomBy(OrderHost).SetPlayerIsHost();
        SetPermision(myOrder == OrderHost);
    }
}
