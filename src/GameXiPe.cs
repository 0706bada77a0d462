using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

/// <summary>
/// The XiPe table (five-card stud), five seats. listPlayer[i].indexplayer is the slot i; a server
/// seat goes to slot (seat - myOrder + 5) % 5, slot 0 the local player. Card slot 4 is the hole
/// card.
/// </summary>
public class GameXiPe : GameManager
{
    public static int myOrder;
    public static int orderPlayerSellect;
    public static List<Sprite> listImgCard = LoadCards();

    public List<XiPePlayer> listPlayer;
    public XiPeEffect effect;
    public GameObject prefabSFSResponse;
    public InviteJoinRoomControl prefabInviteJoinRoom;
    public GameObject btnReady;
    public GameObject objBetButtons;
    public GameObject btnNhuongTo;
    public GameObject btnTheo;
    public GameObject btnTo;
    public Text txtMoneyRoom;
    public Text txtMoneyAllPlayerTo;
    public int host;

    /// <summary>
    /// Faces 0 to 51 by card id, the back at 52.
    /// </summary>
    static List<Sprite> LoadCards()
    {
        List<Sprite> cards = new List<Sprite>();
        for (int i = 1; i <= 53; i++)
        {
            cards.Add(Resources.Load("Deck/" + (i % 53), typeof(Sprite)) as Sprite);
        }
        return cards;
    }

    void Start()
    {
        ISFSObject room = SmartFoxConnection.PersistentData;
        if (room == null)
        {
            Application.LoadLevel("OptionLogin");
            return;
        }
        CreateSFS();
        for (int i = 0; i < listPlayer.Count; i++)
        {
            listPlayer[i].indexplayer = i;
            listPlayer[i].IsHasPlayer = false;
        }
        GameConfig.RoomTime = room.GetInt("Time");
        if (room.GetBool("IsCreate"))
        {
            myOrder = 0;
            host = 0;
            PlayerJoinRoom(GameConfig.User.IdUser, myOrder);
            Player(host).IsHost = true;
            SetttingRoom(room.GetLong("Money"), new int[0], GameConfig.RoomTime, false);
        }
        else
        {
            myOrder = room.GetInt("OrderPlayer");
            host = room.GetInt("Host");
            string[] idUsers = room.GetUtfStringArray("IdUser");
            int[] orders = room.GetIntArray("Order");
            for (int i = 0; i < orders.Length; i++)
            {
                PlayerJoinRoom(idUsers[i], orders[i]);
            }
            Player(host).IsHost = true;
            StatePlayer(orders, room.GetBoolArray("PlayerState"));
            SetttingRoom(room.GetLong("Money"), room.GetIntArray("IndexLock"), GameConfig.RoomTime, false);
        }
        objBetButtons.SetActive(false);
        effect.AudioJoinRoom();
    }

    protected override void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = evt.Params["cmd"] as string;
        ISFSObject data = evt.Params["params"] as SFSObject;
        new XiPeSFSResponse().ExcuteCMD(data, cmd, this);
    }

    XiPePlayer Player(int order)
    {
        return listPlayer[(order - myOrder + 5) % 5];
    }

    public void PlayerJoinRoom(string idUser, int order)
    {
        Player(order).CreatePlayer(idUser, order, false);
        QuaviNixControlLibs.getInstance().GetUserInformation(idUser, GetInforUserCallback, this);
    }

    void GetInforUserCallback(bool success, JSON json)
    {
        if (!success)
        {
            return;
        }
        foreach (XiPePlayer player in listPlayer)
        {
            if (player.IsHasPlayer && player.PlayerId == json.ToString("externalid"))
            {
                player.ShowInforPlayer(json.ToString("name"), long.Parse(json.ToString("money")), json.ToInt("avatar"));
            }
        }
    }

    public void StatePlayer(int[] orders, bool[] states)
    {
        for (int i = 0; i < orders.Length; i++)
        {
            Player(orders[i]).IsReady = states[i];
        }
    }

    /// <summary>
    /// The round begins for the seats in orders with two cards each; mine face up.
    /// </summary>
    public void StartGame(int[] orders, int[] firstTwoCards)
    {
        btnReady.SetActive(false);
        effect.AudioNewGame();
        foreach (int order in orders)
        {
            XiPePlayer player = Player(order);
            player.ResetPlayer();
            player.IsPlayGame = true;
            player.IsReady = false;
            for (int index = 0; index < 2; index++)
            {
                if (order == myOrder)
                {
                    player.DealCardXiPe(index, firstTwoCards[index], true);
                }
                else
                {
                    player.DealCardXiPe(index);
                }
            }
        }
    }

    public void FirstCard(int order, int idCard, int indexCard)
    {
        Player(order).FirstCard(idCard, indexCard);
    }

    public void DealCard(int[] orders, int[] idCards, int indexCard)
    {
        effect.AudioDealCard();
        for (int i = 0; i < orders.Length; i++)
        {
            Player(orders[i]).DealCardXiPe(indexCard, idCards[i], true);
        }
    }

    /// <summary>
    /// The seat's turn and its timer; my turn shows the bets I can make.
    /// </summary>
    public void TurnPlayer(int order, bool isFirstTurn, bool isTo, bool isTheo)
    {
        foreach (XiPePlayer player in listPlayer)
        {
            player.StopTurnPlayer();
        }
        Player(order).SetTurnPlayer(GameConfig.RoomTime, isFirstTurn);
        bool isMe = order == myOrder;
        objBetButtons.SetActive(isMe);
        btnNhuongTo.SetActive(isMe && !isTheo);
        btnTheo.SetActive(isMe && isTheo);
        btnTo.SetActive(isMe && isTo);
    }

    /// <summary>
    /// A bet: folding turns the seat's cards over, any other bet sends its chips to the pot.
    /// </summary>
    public void PlayerTo(int order, int typeTo, long moneyTo, long moneyTheo, long moneyAllPlayerTo, bool isUser)
    {
        XiPePlayer player = Player(order);
        player.StopTurnPlayer();
        if (typeTo == 0)
        {
            player.UpBo();
        }
        else if (moneyTo > 0)
        {
            player.To(moneyTo);
        }
        txtMoneyAllPlayerTo.text = Utility.ConvertMoneyFormat(moneyAllPlayerTo);
        effect.AudioTo(typeTo);
        if (order == myOrder)
        {
            objBetButtons.SetActive(false);
        }
    }

    /// <summary>
    /// The ready button: ready, or no longer ready.
    /// </summary>
    public void OnClickReady()
    {
        XiPeSendMessageSFS.SendReady(myOrder, !Player(myOrder).IsReady);
    }

    /// <summary>
    /// Which of my two first cards the others see.
    /// </summary>
    public void OnClickFirstCard(int indexCard)
    {
        XiPeSendMessageSFS.SendOpenTwoFirstCard(indexCard, myOrder);
    }

    /// <summary>
    /// A bet button, by its type: 0 fold, 1 check, 2 call, 3 raise, 4 double, 5 a quarter, 6 a
    /// half, 7 all in.
    /// </summary>
    public void OnClickTo(int typeTo)
    {
        XiPeSendMessageSFS.SendTo(typeTo, myOrder);
    }

    public void OnClickLeave()
    {
        XiPeSendMessageSFS.SendLeaveRoom();
    }

    /// <summary>
    /// Kicks the player whose box is open.
    /// </summary>
    public void OnClickKick()
    {
        XiPeSendMessageSFS.SendKickPlayer(orderPlayerSellect);
    }

    /// <summary>
    /// The hole card button: asks to open card slot 4.
    /// </summary>
    public void OnClickShowFinalCard()
    {
        XiPeSendMessageSFS.SendOpenCard(4);
    }

    public void OpenCard(int order, int indexCard)
    {
        Player(order).OpenCard(indexCard);
    }

    /// <summary>
    /// The hands of orders open are shown; the winner takes the pot, the others lose.
    /// </summary>
    public void Result(int[] orders, int orderWin, long money, int[] ordersOpenCard)
    {
        objBetButtons.SetActive(false);
        foreach (int order in ordersOpenCard)
        {
            Player(order).OpenCard();
        }
        foreach (int order in orders)
        {
            XiPePlayer player = Player(order);
            player.StopTurnPlayer();
            if (order == orderWin)
            {
                player.PlayerWin(money);
                player.PlayerWin();
                effect.PlayerWin(player.transform.position, player.gameObject, order == myOrder);
            }
            else
            {
                player.PlayerLose();
            }
        }
        StartCoroutine(NewGame());
    }

    IEnumerator NewGame()
    {
        yield return new WaitForSeconds(6);
        foreach (XiPePlayer player in listPlayer)
        {
            player.ResetPlayer();
            player.IsPlayGame = false;
        }
        txtMoneyAllPlayerTo.text = string.Empty;
        btnReady.SetActive(true);
    }

    public void Repay(int order, long money)
    {
        Player(order).Repay(money);
    }

    /// <summary>
    /// The seat is emptied and the host moves; my own leave goes back to the room step.
    /// </summary>
    public void PlayerLeaveRoom(int order, int host)
    {
        effect.AudioLeaveRoom();
        if (order == myOrder)
        {
            LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
            return;
        }
        Player(order).IsHasPlayer = false;
        Player(this.host).IsHost = false;
        this.host = host;
        Player(host).IsHost = true;
        // The host shows no ready mark.
        Player(host).objReady.SetActive(false);
    }

    public void KickPlayer(int order)
    {
        if (order == myOrder)
        {
            GameConfig.isBeKick = true;
            LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
            return;
        }
        Player(order).IsHasPlayer = false;
    }

    /// <summary>
    /// The room's stake, think time and locked seats.
    /// </summary>
    public void SetttingRoom(long money, int[] indexLock, int time, bool isChange)
    {
        GameConfig.RoomMoney = money;
        GameConfig.RoomTime = time;
        txtMoneyRoom.text = Utility.ConvertMoneyFormat(money);
        foreach (XiPePlayer player in listPlayer)
        {
            player.IsLock = false;
        }
        foreach (int order in indexLock)
        {
            Player(order).IsLock = true;
        }
    }

    public void Chat(int type, int content, int order)
    {
        Player(order).Chat(content, type);
    }

    public void Chat(string content, int order)
    {
        Player(order).Chat(content);
    }
}
