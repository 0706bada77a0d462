/*
 * Base seat component shared by the local player and opponents. It holds the seat's UI references,
 * the player's id, seat order and ready state, and the cards dealt to this seat. Deal clones a
 * card template and tweens it from the deck into the hand. The subclasses' DealCardDone, FlipCard
 * and FlipAllCard overrides then arrange and reveal the cards; the base versions do nothing. It
 * also shows scores, chat bubbles, win or loss amounts and floating money changes, and Reset
 * empties the card lists between rounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using B_ConnectServer.ConnectFox;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;

public class CaoPlayer : MonoBehaviour
{
    public GameCao gameCao;

    public RectTransform rectTransform;
    public Text txtAlert;
	public Text txtUserName;
    public Text txtUserMoney;
    public Image imgAvatar;   
    public GameObject objHost;
    public GameObject objUI;
    public GameObject objWinLose;   
    public Image objResult;
    public Text txtMoneyWinLose;
    public Text txtScore;
    public GameObject objScore;
    public Text chatMessage;
    public Image chatEmotion;
    public Image chatSimpleMessage;
    public GameObject objReady;     
	public GameObject objCardShows;
    public GameObject objCardInHands;
    public CaoCard objCard;   
	
	protected bool ready;
    /// <summary>
    /// Seat number; Awake sets it to 0 and CreatePlayer sets it to -1 when the seat is cleared.
    /// </summary>
    protected int order;
    protected string idUser;
    private bool isEmpty;
    /// <summary>
    /// Count of cards turned face up this round; flipping all sets it to 3 and Reset returns it to
    /// 0.
    /// </summary>
    protected int opened;
    protected EffectSimple effectSimple;
	/// <summary>
	/// FlipCard overrides look cards up by position in this list. Deal must therefore be called
	/// with indices 0, 1, 2 in order so each card's index field matches its position.
	/// </summary>
	protected List<CaoCard> cardInHands;
	protected List<CaoCard> cardShows;
	
	/// <summary>
	/// Creates the lists before Deal or Reset can use them, and starts with the win/lose panel and
	/// every chat bubble hidden.
	/// </summary>
	private void Awake()
    {
        this.effectSimple = new EffectSimple();
        this.isEmpty = true;
        this.idUser = string.Empty;
        this.order = 0;
        this.ready = false;
        this.opened = 0;
        this.cardInHands = new List<CaoCard>();
        this.cardShows = new List<CaoCard>();
        this.objWinLose.SetActive(false);
        this.HideChat();
    }
 
    public void CreatePlayer()
    {
        // Clears the seat's identity to an empty id with order -1 and hides its UI panel; isEmpty
        // is not changed here.
        this.IdUser = string.Empty;
        this.order = -1;
        this.ready = false;
        this.objUI.SetActive(false);
    }
    public void HideChat()
    {
        this.chatEmotion.gameObject.SetActive(false);
        this.chatMessage.gameObject.SetActive(false);
        this.chatSimpleMessage.gameObject.SetActive(false);
    }
    public void Init()
    {
        this.objHost.SetActive(false);     
        this.objReady.SetActive(false);
    }
    public void InitCard()
    {      
    }
    public void Deal(int index)
    {
        // Cloned from the objCard template at the deck position. Its button stays disabled until
        // the local player's DealCardDone enables it, so nothing can be clicked mid-deal.
        CaoCard c = Instantiate(this.objCard, CaoConstants.POSITION_DECK, Quaternion.identity) as CaoCard;
        c.GetComponent<Button>().enabled = false;
        c.isShow = false;
        c.index = index;
        // Parented to the hand object first, so Move(0, 0) tweens the card from the deck to the
        // hand's local origin over one second.
        c.transform.parent = this.objCardInHands.transform; 
        c.rectTranform.position = CaoConstants.POSITION_DECK;
        c.rectTranform.localScale = CaoConstants.SCALE_CARD; 
        c.Move(0, 0, CaoConstants.TIME_CARD_MOVE_DEAL, true);
        this.cardInHands.Add(c);
        // The same card is also added to gameCao.cardOnTables, alongside this seat's own list.
        this.gameCao.cardOnTables.Add(c);
    }
    public virtual void DealCardDone()
    {
    }     
    public virtual void FlipCard(int idCard, int index)
    {
    }
    public virtual void FlipAllCard(int[] idCards)
    {        
    }
    public virtual void ShowAllCard(int[] idCards, int[] indexs)
    {      
    }

    public void ShowScore()
    {
        // Scores 0 and 10 get their own labels; any other score, for example 7, is shown as "7
        // Điểm".
        int score = CaoUtility.GetScore(this.cardInHands);
        if (score == 0)
        {
            this.txtScore.text = "Bù" ; 
        }
        else if (score == 10)
        {
            this.txtScore.text = "Ba Cào";
        }
        else
        {
            this.txtScore.text = score.ToString() + " Điểm";
        }
       
        this.objScore.SetActive(true);
    }

    public void ShowChatMessage(string message)
    {
        // Text, sticker and emotion chat follow the same pattern: set the content, then pass the
        // object to NoticeManager.Appear with the same arguments.
        this.chatMessage.text = message;
        NoticeManager.instance.Appear(this.chatMessage.gameObject, false, 2);
    }
    public void ShowChatSimpleMessage(Sprite simpleText)
    {
        this.chatSimpleMessage.sprite = simpleText;
        NoticeManager.instance.Appear(this.chatSimpleMessage.gameObject, false, 2);
    }
    public void ShowChatEmotion(Sprite emotion)
    {
        this.chatEmotion.sprite = emotion;
        NoticeManager.instance.Appear(this.chatEmotion.gameObject, false, 2);
    }

    public void HideAllCard()
    {
        // Cards are deactivated rather than destroyed, so the lists stay filled until Reset clears
        // them.
        for (int i = 0; i < this.cardShows.Count; i++)
        {
            this.cardShows[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < this.cardInHands.Count; i++)
        {
            this.cardInHands[i].gameObject.SetActive(false);
        }
    }
   
    public void SetResult(Sprite spResult)
    {
        this.objResult.sprite = spResult;
        // SetNativeSize resizes the image to the new sprite's own dimensions instead of keeping
        // the previous sprite's size.
        this.objResult.SetNativeSize();
        this.objResult.gameObject.SetActive(true);
    }

	public virtual void SetPlayer(string _idUser, int _order)
    {
    }
    public void ActivePlayer(bool active)
    {
        if (active == true)
        {
            this.imgAvatar.color = Color.white;
        }
        else
        {
            this.imgAvatar.color = Color.gray;
        }
    }
    public void SetUserInfo()
    {
        QuaviNixControlLibs.getInstance().GetUserInformation(this.idUser, SetInforUserCallback, this);
    }
    public void SetInforUserCallback(bool success, JSON json)
    {
        // On failure nothing changes. On success money is parsed as a long and formatted, and
        // avatar as an int index; a non-numeric value makes Parse throw.
        if (success == true)
        {
            string key = json.ToString("externalid");
            string name = json.ToString("name");
            string money = Utility.ConvertMoneyFormat(long.Parse(json.ToString("money")));
            Sprite avatar = Utility.GetAvatarGame(int.Parse(json.ToString("avatar")));
            this.SetUserInfo(money, name, avatar);
        }
    }
    public void SetUserInfo(string money, string name, Sprite avatar)
    {
        this.txtUserName.text = name;
        this.txtUserMoney.text = money;
        this.imgAvatar.sprite = avatar;
    }
    public void SetWinLose(long moneyWinLose,bool win)
    {
        if (win == true)
        {
            this.txtMoneyWinLose.text = "+" + moneyWinLose.ToString();
            // Only a win plays effect 3 at the seat's position; a loss just shows the amount with
            // a minus sign.
            NoticeManager.instance.ShowEffect(3, this.rectTransform.position, false, 2);
        }
        else
        {
            this.txtMoneyWinLose.text = "-" + moneyWinLose.ToString();
        }
      
        this.objWinLose.SetActive(true);
    }
    
	public void ShowAlertMoney(long moneyAlert, bool increase)
    {
		string message = " ";
		if(increase)
		{
			message = "+" + moneyAlert.ToString();
		}
		else
		{			
			message = "-" + moneyAlert.ToString();
		}
		// Each change spawns a copy of txtAlert at the seat's origin. The copy tweens up 50 units
		// over one second and is destroyed after that same second, while EffectSimple updates the
		// money label.
		GameObject effectMoney = Instantiate(this.txtAlert.gameObject, new Vector3(0,0,0), Quaternion.identity) as GameObject;
        effectMoney.transform.parent = this.transform;
        effectMoney.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        effectMoney.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        effectMoney.GetComponent<Text>().text = message;
        Move(effectMoney.gameObject, 0, 50, 1);
        StartCoroutine(DelayToDestroy(new CaoDelayToDestroy(this.DestroyObject), 1, effectMoney.gameObject));
        effectSimple.EffectChangeValueMoney(increase, this.txtUserMoney, moneyAlert, this);
    }
    private void Move(GameObject gameObject, float x, float y, float time)
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "time", time, "islocal", true));
    }
    // hàm chỉnh lại vị thế của các lá bài trong tay người chơi sau khi bài được đánh ra bàn
    public void ChangePositionCard(List<CaoCard> caoCards,float space)
    {
        // Centers the cards on x = 0: with 4 cards and space 20, max is -30, so x runs -30, -10,
        // 10, 30.
        int totalCardInHand = caoCards.Count;
        float max = -(totalCardInHand - 1) / 2.0f * space;
        float newPositionX = 0;
        float newPositionY = 0;
        for (int i = 0; i < caoCards.Count; i++)
        {
            // Each card's GameObject is renamed to its card number.
            caoCards[i].name = caoCards[i].number.ToString();
            newPositionX = max + (i * space);
            newPositionY = 0;
            caoCards[i].localPos = new Vector2(newPositionX, newPositionY);            
            caoCards[i].Move(caoCards[i].localPos.x, caoCards[i].localPos.y, 1f, true);
        }
    }
    public void SetPlayerIsHost()
    {
        // The host counts as ready, so the ready marker is hidden and the host marker shown in its
        // place.
        this.ready = true;
        this.objReady.SetActive(false);   
        this.objHost.SetActive(true);
    }
    public void SetPlayerState(bool _state)
    {
        this.ready = _state;
        if (this.ready == true)
        {
            this.objReady.SetActive(true);
        }
        else
        {
            this.objReady.SetActive(false);
        }
    }

    public void Reset()
    {      
        // The lists are emptied but the card objects are not destroyed here.
        this.cardInHands.Clear();       
        this.cardShows.Clear();        
        this.opened = 0;
        this.objScore.SetActive(false);
        this.objReady.SetActive(false);
        this.objResult.gameObject.SetActive(false);      
        this.objWinLose.SetActive(false);      
    }
   
    public bool Ready
    {
        get
        {
            return this.ready;
        }
        set
        {
            this.ready = value;
        }
    }
    public int Order
    {
        get
        {
            return this.order;
        }
        set
        {
            this.order = value;
        }
    }
    public string Name
    {
        get
        {
            // Name reads and writes the GameObject's name; the displayed player name goes to
            // txtUserName instead.
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }
    public bool IsEmpty
    {
        get
        {
            return this.isEmpty;
        }
        set
        {
            this.isEmpty = value;
        }
    }
    public int Opened
    {
        get
        {
            return this.opened;
        }
        set
        {
            this.opened = value;
        }
    }
    

    public string IdUser
    {
        get
        {
            return this.idUser;
        }
        set
        {
            this.idUser = value;
        }
    }
  

    public List<CaoCard> CardInHands
    {
        get
        {
            return this.cardInHands;
        }
        set
        {
            // The setter replaces the list reference, so the new list is the one later Deal and
            // FlipCard calls use.
            this.cardInHands = value;
        }
    }
    public List<CaoCard> CardHits
    {
        // CardHits exposes the same cardShows list.
        get
        {
            return this.cardShows;
        }
        set
        {
            this.cardShows = value;
        }
    }
   
   
    protected IEnumerator DelayToDestroy(CaoDelayToDestroy call, float time, GameObject obj)
    {
        // Waits the given number of seconds, then passes obj to the callback; ShowAlertMoney uses
        // this to destroy its floating text.
        yield return new WaitForSeconds(time);
        call(obj);
    }
    protected void DestroyObject(GameObject obj)
    {
        Destroy(obj);
    }
}
