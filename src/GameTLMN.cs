/*
 * Runs the client side of a four-seat TLMN card table. Start reads the room data left in
 * SmartFoxConnection.PersistentData, loads the deck, and fills the seats either for a creator at
 * seat 0 or from the server's parallel id, order and ready arrays. Each server reply goes through
 * OnExtensionResponse to a new TLMNSFSResponse, which calls back into public methods here such as
 * DealCard, PutHand, LockPosition and InvokeRestart. The click handlers send requests through
 * TLMNRequestManager and leave the cards and seats alone until the server answers. CurrentHand is
 * the shared state: the last hand on the table, checked by OnClickPutHand and replaced by PutHand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Assets.Scripts.MultiGame.GameTLMN;

/// <summary>
/// The TLMN table. Slot 0 of players is the local player; a server seat goes to its slot through
/// TLMNUtility.GetTrueOrder.
/// </summary>
public class GameTLMN : GameManager
{
    /// <summary>
    /// Set in Awake, so it holds the most recently woken table.
    /// </summary>
    public static GameTLMN instance;
    /// <summary>
    /// Server seat of the host. It is 0 when the local user created the room, otherwise it comes
    /// from the room's "Host" value, and it is compared with each player's Order in ShowHost and
    /// with Order for the start button.
    /// </summary>
    public static int hostId;

    public TLMNDeck deck;
    public List<TLMNPlayer> players;
    public GameObject[] btnNoPlayer;
    public GameObject[] objLock;
    public GameObject btnStart;
    public GameObject btnReady;
    public GameObject btnUnready;
    public GameObject btnPutHand;
    public GameObject btnPass;
    public GameObject effectBuzz;
    public GameObject prefabSFSResponse;
    public InviteJoinRoomControl prefabInviteJoinRoom;
    public Image imgNotice;
    public Image shadowCard;
    public Text txtNotice;
    public Text txtRoomMoney;
    public Text txtRoomTime;
    public Transform noticeStartPos;
    public Transform onTableCardPosition;
    public AudioClip clipAddCoin;
    public AudioClip clipCounting;
    public AudioClip clipJoinRoom;
    public AudioClip clipLeaveRoom;
    public AudioClip clipLose;
    public AudioClip clipWin;
    public string txtSuperWin = "Tới trắng!";
    /// <summary>
    /// Set only by OnClickLeave.
    /// </summary>
    public bool IsUserLeft;
    /// <summary>
    /// The local player's server seat. SetSeats rotates the slots by it, and every request sends
    /// it.
    /// </summary>
    public int Order;
    /// <summary>
    /// Slot positions written by SortAfterPut and read by DragSort, so it must hold at least as
    /// many entries as the hand being dragged.
    /// </summary>
    public List<Vector3> SavePosition = new List<Vector3>();

    /// <summary>
    /// -1 means no card is required. Otherwise it is the id that the next play from this client
    /// must contain, and PutHand clears it after any play.
    /// </summary>
    int goFirstCard = -1;

    public int CurrentPlayer { get; set; }
    /// <summary>
    /// An empty TLMNHand when nothing is on the table, as after Awake and Restart.
    /// </summary>
    public TLMNHand CurrentHand { get; set; }

    public int GoFirstCard
    {
        set { goFirstCard = value; }
    }

    void Awake()
    {
        instance = this;
        CurrentHand = new TLMNHand();
    }

    void Start()
    {
        // Without room data the scene returns to login and nothing else is set up.
        ISFSObject room = SmartFoxConnection.PersistentData;
        if (room == null)
        {
            Application.LoadLevel("OptionLogin");
            return;
        }
        CreateSFS();
        // LoadDeck receives the values 3 through 15 in rising order.
        deck.LoadDeck(new int[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 });
        GameConfig.RoomMoney = room.GetLong("Money");
        GameConfig.RoomTime = room.GetInt("Time");
        txtRoomMoney.text = Utility.ConvertMoneyFormat(GameConfig.RoomMoney);
        txtRoomTime.text = GameConfig.RoomTime.ToString();
        // A creator is alone at seat 0 and is the host.
        if (room.GetBool(TLMNConstants.IS_CREATE))
        {
            Order = 0;
            hostId = 0;
            SetSeats();
            InitPlayer(GameConfig.User.IdUser, Order);
            GetInfoUser(GameConfig.User.IdUser);
        }
        else
        {
            // Order must be set before SetSeats, which rotates every slot by it. The id, order and
            // state arrays are read by the same index, and the length of orders decides how many
            // entries are used.
            Order = room.GetInt(TLMNConstants.ORDER_PLAYER);
            hostId = room.GetInt("Host");
            SetSeats();
            string[] idUsers = room.GetUtfStringArray("IdUser");
            int[] orders = room.GetIntArray(TLMNConstants.ORDER);
            bool[] states = room.GetBoolArray("PlayerState");
            for (int i = 0; i < orders.Length; i++)
            {
                InitPlayer(idUsers[i], orders[i]);
                GetInfoUser(idUsers[i]);
                players[TLMNUtility.GetTrueOrder(orders[i])].SetReady(states[i]);
            }
            LockPosition(room.GetIntArray("IndexLock"));
            // When a round is already running, the local player sits as a viewer until DealCard
            // turns the seat back into a player.
            if (room.GetBool(TLMNConstants.STARTED))
            {
                players[0].State = TLMNPlayerState.Viewer;
                players[0].SetViewerColor();
            }
        }
        ShowHost();
        // The host gets the start button and everyone else gets the ready button.
        ActiveReadyObject(hostId == Order, false);
        DeactiveInGameObject();
        SoundManager.instance.PlaySingle(clipJoinRoom, 0);
    }

    /// <summary>
    /// Every slot empty, knowing the server seat it shows.
    /// </summary>
    void SetSeats()
    {
        for (int i = 0; i < players.Count; i++)
        {
            // Slot i shows seat (i + Order) % 4. For example, with Order 2 the slots 0, 1, 2 and 3
            // show seats 2, 3, 0 and 1. btnNoPlayer needs as many entries as players.
            players[i].Order = (i + Order) % 4;
            players[i].ui.gameObject.SetActive(false);
            btnNoPlayer[i].SetActive(true);
        }
    }

    protected override void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = evt.Params["cmd"] as string;
        ISFSObject data = evt.Params["params"] as SFSObject;
        // A new response object handles each event and receives this table to act on.
        new TLMNSFSResponse().ExcuteCMD(data, cmd, this);
    }

    public void InitPlayer(string idUser, int order)
    {
        // InitPlayer also overwrites the slot's Order with the seat the server gave.
        int slot = TLMNUtility.GetTrueOrder(order);
        players[slot].UserId = idUser;
        players[slot].Order = order;
        players[slot].State = TLMNPlayerState.None;
        players[slot].ui.gameObject.SetActive(true);
        btnNoPlayer[slot].SetActive(false);
    }

    public void GetInfoUser(string idUser)
    {
        // The answer arrives later through GetInfoUserCallback, which finds the seat by id rather
        // than by call order.
        QuaviNixControlLibs.getInstance().GetUserInformation(idUser, GetInfoUserCallback, this);
    }

    void GetInfoUserCallback(bool success, JSON json)
    {
        if (!success)
        {
            return;
        }
        // Every slot whose UserId equals "externalid" is updated. long.Parse throws if "money" is
        // not a whole number.
        foreach (TLMNPlayer player in players)
        {
            if (player.UserId == json.ToString("externalid"))
            {
                player.txtName.text = json.ToString("name");
                player.txtMoney.text = Utility.ConvertMoneyFormat(long.Parse(json.ToString("money")));
                player.imgAvatar.sprite = Utility.GetAvatarGame(json.ToInt("avatar"));
            }
        }
    }

    /// <summary>
    /// The crown, on the host's seat only.
    /// </summary>
    public void ShowHost()
    {
        foreach (TLMNPlayer player in players)
        {
            player.imgHost.gameObject.SetActive(player.Order == hostId);
        }
    }

    /// <summary>
    /// The host's start button, or the ready or unready button of the others.
    /// </summary>
    public void ActiveReadyObject(bool isHost, bool isReady)
    {
        btnStart.SetActive(isHost);
        btnReady.SetActive(!isHost && !isReady);
        btnUnready.SetActive(!isHost && isReady);
    }

    public void DeactiveReadyCheck()
    {
        foreach (TLMNPlayer player in players)
        {
            player.SetReady(false);
        }
    }

    /// <summary>
    /// The play button, on the player's turn, and the pass button when passing is allowed.
    /// </summary>
    public void ActiveInGameObject(bool isTurn, bool canPass)
    {
        btnPutHand.SetActive(isTurn);
        btnPass.SetActive(isTurn && canPass);
    }

    public void DeactiveInGameObject()
    {
        ActiveInGameObject(false, false);
    }

    /// <summary>
    /// The local player's cards (TLMNPlayerDeck), in order in the hand.
    /// </summary>
    public void DealCard(ISFSObject data)
    {
        btnStart.SetActive(false);
        btnReady.SetActive(false);
        btnUnready.SetActive(false);
        // Clears the ready marks of every slot.
        DeactiveReadyCheck();
        // A viewer is dealt into the game as a player.
        players[0].State = TLMNPlayerState.None;
        players[0].SetPlayerColor();
        // Each id indexes deck.Cards. The card is moved under the local player's card holder,
        // given its face, and added to the hand. The list is not emptied here; Restart empties it.
        foreach (int id in data.GetIntArray(TLMNConstants.TLMN_PLAYER_DECK))
        {
            TLMNCard card = deck.Cards[id];
            card.gameObject.SetActive(true);
            card.transform.SetParent(players[0].card);
            card.SetSprite();
            card.State = TLMNCardState.Idle;
            players[0].Cards.Add(card);
        }
        // The sort comes first so that SortAfterPut gives RowOrder and positions in sorted order.
        TLMNUtility.BubbleSort(players[0].Cards);
        SortAfterPut(players[0].Cards);
    }

    /// <summary>
    /// Lays the hand out in its slots, in list order.
    /// </summary>
    public void SortAfterPut(List<TLMNCard> cards)
    {
        SavePosition.Clear();
        for (int i = 0; i < cards.Count; i++)
        {
            // x is (i - Count / 2) steps of half a card width, using integer division. With 13
            // cards, Count / 2 is 6, so the cards run from -6 to +6 steps and are centred. With 4
            // cards they run from -2 to +1 steps.
            SavePosition.Add(new Vector3((i - cards.Count / 2) * TLMNConstants.CARD_WIDTH / 2, 0, 0));
            cards[i].RowOrder = i;
            cards[i].State = TLMNCardState.Idle;
            cards[i].rect.localPosition = SavePosition[i];
        }
    }

    /// <summary>
    /// Moves every card but the dragged one to its slot.
    /// </summary>
    public void DragSort(List<TLMNCard> cards, int index)
    {
        // RowOrder is rewritten to the list index. The card at index stays under the pointer while
        // the others tween for 0.1 to their saved slots.
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].RowOrder = i;
            if (i != index)
            {
                cards[i].Move(SavePosition[i].x, SavePosition[i].y, 0.1f, true);
            }
        }
    }

    /// <summary>
    /// The play button: the lifted cards, if they make a hand that may be played now.
    /// </summary>
    public void OnClickPutHand()
    {
        TLMNHand hand = players[0].CreateHand(players[0].GetOnHandCard());
        // The play is refused when the cards form no hand type, when a required card is set and
        // missing, or when the hand cannot follow CurrentHand.
        if (hand.Type == TLMNHandType.None || (goFirstCard >= 0 && !hand.Cards.Exists(c => c.Id == goFirstCard)) || !players[0].IsHandLegal(CurrentHand, hand))
        {
            NoticeManager.instance.Move(txtNotice.gameObject, TLMNConstants.BAI_KHONG_HOP_LE, 200f, 1f, true, noticeStartPos.localPosition, true);
            return;
        }
        // Only the request goes out; the cards move when the server answers and PutHand runs.
        TLMNRequestManager.SendHand(hand, Order);
    }

    public void OnClickReady()
    {
        TLMNRequestManager.SendReady(Order);
    }

    public void OnClickUnready()
    {
        TLMNRequestManager.SendBoReady(Order);
    }

    public void OnClickStart()
    {
        TLMNRequestManager.SendStart(Order);
    }

    public void OnClickPass()
    {
        TLMNRequestManager.SendPass(Order);
    }

    /// <summary>
    /// The user's own leave, which the server's reply then does not count as a kick.
    /// </summary>
    public void OnClickLeave()
    {
        // Set before the request, so it is already true when the server replies.
        IsUserLeft = true;
        TLMNRequestManager.SendLeaveRoom(Order, GameConfig.User.IdUser);
    }

    public void OnClickBuzz()
    {
        TLMNRequestManager.SendBuzz();
    }

    /// <summary>
    /// The cards a seat played go on the table in place of the last hand.
    /// </summary>
    public void PutHand(int[] ids, int slot)
    {
        // The previous hand's cards are hidden before the new hand replaces it.
        foreach (TLMNCard card in CurrentHand.Cards)
        {
            card.gameObject.SetActive(false);
        }
        List<TLMNCard> cards = new List<TLMNCard>();
        foreach (int id in ids)
        {
            cards.Add(deck.Cards[id]);
        }
        // This hand becomes what the next play is checked against.
        CurrentHand = new TLMNHand(cards);
        players[slot].PutCard(CurrentHand, slot);
        goFirstCard = -1;
        // Only the local hand needs a new layout once its played cards have left.
        if (slot == 0)
        {
            SortAfterPut(players[0].Cards);
        }
    }

    public void SetIdle()
    {
        foreach (TLMNPlayer player in players)
        {
            player.SetIdle();
        }
    }

    public void LockPosition(int[] indexLock)
    {
        // Every lock is cleared first, so the array replaces the old set. A null array leaves no
        // seat locked.
        for (int i = 0; i < objLock.Length; i++)
        {
            objLock[i].SetActive(false);
        }
        if (indexLock != null)
        {
            foreach (int order in indexLock)
            {
                // The entries are server seats and are turned into slots.
                objLock[TLMNUtility.GetTrueOrder(order)].SetActive(true);
            }
        }
    }

    public void InvokeRestart(float time)
    {
        // time is the delay in seconds before the table resets.
        StartCoroutine(Restart(time));
    }

    IEnumerator Restart(float time)
    {
        yield return new WaitForSeconds(time);
        deck.Restart();
        foreach (TLMNPlayer player in players)
        {
            player.Cards.Clear();
            player.SetIdle();
            player.imgResult.gameObject.SetActive(false);
            player.StopCountDown();
        }
        // Empties the table so the next round's first play is checked against an empty hand.
        CurrentHand = new TLMNHand();
        DeactiveInGameObject();
        DeactiveReadyCheck();
        ActiveReadyObject(hostId == Order, false);
    }
}
