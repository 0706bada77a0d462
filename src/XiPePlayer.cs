/*
 * Drives one seat at the table: the avatar, name and money, an empty or locked slot when no one
 * sits there, the hand of card views, the turn timer, betting chips, the win/lose badge and chat
 * bubbles. Seat 0 (indexplayer 0) is the local user's. Its avatar hides when cards are dealt, its
 * first card is grayed after the first two are dealt, and it opens cards by different rules.
 * Dealing flies a card from a fixed point into the hand, then spreads all dealt cards evenly
 * around ObjHandCard. Several property setters also switch UI objects, so setting a flag changes
 * what is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class XiPePlayer : MonoBehaviour {
	/// <summary>
	/// Seat position on screen; 0 is the local user's seat, per the deal code's own comment.
	/// </summary>
	public int indexplayer;
	public StatePlayerXiPe playerState;
	public Image imgTime;
	public GameObject objPlayer;
	public GameObject objNonPlayer;
	public GameObject pfCard;

	public Text txtMoney;
	public Text txtName;
	public Button imgAvarta;

	public GameObject objReady;
	public GameObject objHost;

	private string playerId;
	private int playerOrder;

	private bool isHasPlayer;
	private bool isSpectator;
	private bool isReady;
	private bool isPlayGame;
	private bool isHost = false;

	//mang bai cua nguoi choi
	public List<XiPeCard> ListCard;
	public GameObject ObjHandCard;
	/// <summary>
	/// Horizontal spacing between fanned cards; it is multiplied by each card's offset from the
	/// middle of the hand.
	/// </summary>
	public int distanceCard = 10;

	//khoa player
	private bool isLock;

	private int countTimeDown;
	public GameObject objShowAddMoney;
	private int timeThink;
	public BoxTo pfTo;

	//hien thi ket qua

	public GameObject objResult;
	public Image imgResult;
	public Sprite imgLose;
	public Sprite imgWin;


	//khoa slote player

	public GameObject objAddPlayer;
	public GameObject objLockPLayer;
	public GameObject objBoxInvitePlayer;

	//chat
	public Image imgChat;
	public GameObject objChatText;
	public Transform posChatText;
	/// <summary>
	/// Counts 0.1 s ticks left before the chat icon hides; 40 ticks is about 4 seconds.
	/// </summary>
	private int timeChat = 40;

	/// <summary>
	/// ResetPlayer runs first, so the cards and timer left by a previous occupant are cleared
	/// before the new id and order are stored.
	/// </summary>
	public void CreatePlayer(string _id, int _order, bool _isReady) {
		ResetPlayer();
		playerState = StatePlayerXiPe.Spectator;
		playerId = _id;
		playerOrder = _order;
		IsReady = _isReady;
		imgTime.fillAmount = 0f;
        // Setting true swaps the empty-slot object for the seated layout.
        IsHasPlayer = true;
	}
	public void ResetPlayer() {
		playerState = StatePlayerXiPe.Spectator;
		// Only hides the card objects; their ids and sprites stay until they are dealt again.
		for (int i = 0; i < ListCard.Count; i++) {
			ListCard[i].gameObject.SetActive(false);
		}
		StopTurnPlayer();
		imgAvarta.gameObject.SetActive(true);
	}

	public void ShowInforPlayer(string _name, long _money, int _avarta) {
		this.txtName.text = _name;
		this.txtMoney.text = Utility.ConvertMoneyFormat(_money);
		this.imgAvarta.GetComponent<Image>().sprite = Utility.GetAvatarGame(_avarta);
		imgAvarta.gameObject.SetActive(true);
	}
	public void UpBo() {
		// Cards from index 1 up are flipped back on every seat; card 0 is closed only on seat 0,
		// after its gray tint is cleared.
		for (int i = 1; i < ListCard.Count; i++) {
			ListCard[i].CloseCardXiPe();
		}
		if (indexplayer == 0) {
			ListCard[0].SetImgCardWhite();
            ListCard[0].CloseCardXiPe();
		}
	}
	//player deal card
	public void DealCardXiPe(int _indexCard, int _idCard, bool isOpen) {
		//{I'm player to hide avatar}
		if (indexplayer == 0) {
			imgAvarta.gameObject.SetActive(false);
		}
		// The id is stored before any branch, so card 0 keeps its id even when it is not animated.
		// Index 0 or 1 sets FirstTwoCard (index 0 only when isOpen), 2 or 3 sets EndFirstTwoCard,
		// and 4 or more sets EndCard; for example, index 3 gives EndFirstTwoCard.
		ListCard[_indexCard].IdCard = _idCard;
		if (_indexCard < 2) {
			if (_indexCard == 0) {
				if (!isOpen) {
					ListCard[_indexCard].SetImgCardWhite();
				} else {
					ListCard[_indexCard].SetImgCardWhite();
					playerState = StatePlayerXiPe.FirstTwoCard;
				}
			} else {
				ListCard[_indexCard].SetImgCardWhite();
				playerState = StatePlayerXiPe.FirstTwoCard;
			}
		} else if (_indexCard < 4) {
			playerState = StatePlayerXiPe.EndFirstTwoCard;
		} else {
			playerState = StatePlayerXiPe.EndCard;
		}
		// A closed card 0 is not flown in here. For every other index, MoveCard animates the card
		// and, below index 4, also opens it.
		if (_indexCard == 0) {
			if (isOpen) {
				StartCoroutine(MoveCard(_indexCard, _idCard));
			}
		} else {
			StartCoroutine(MoveCard(_indexCard, _idCard));
		}
	}
	/// <summary>
	/// Deals without an id: the card flies in showing the SetCardDefault sprite and is never
	/// opened; the phase follows the same index ranges as the overload above.
	/// </summary>
	public void DealCardXiPe(int _indexCard) {
		if (_indexCard < 2) {
			ListCard[_indexCard].SetImgCardWhite();
			playerState = StatePlayerXiPe.FirstTwoCard;
		} else if (_indexCard < 4) {
			playerState = StatePlayerXiPe.EndFirstTwoCard;
		} else {
			playerState = StatePlayerXiPe.EndCard;
		}
		StartCoroutine(MoveCard(_indexCard));
	}
	IEnumerator MoveCard(int _indexCard) {
		ListCard[_indexCard].gameObject.SetActive(true);
		ListCard[_indexCard].SetCardDefault();
		// Every card starts from the same world point above the table before flying to
		// ObjHandCard.
		ListCard[_indexCard].transform.position = new Vector3(0, 3f, 0);
		iTween.MoveTo(ListCard[_indexCard].gameObject, ObjHandCard.transform.position, 0.6f);
		// Waits past the 0.6 s flight so the spread begins only after the card has arrived.
		yield return new WaitForSeconds(1f);
        // Re-spreads all dealt cards around ObjHandCard. The x offset is (i - index/2) *
        // distanceCard, so with index 2 and spacing 10 the cards land at -10, 0 and +10, and with
        // index 1 at -5 and +5.
        for (int i = 0; i < _indexCard + 1; i++) {
			Vector3 posCard = ObjHandCard.transform.localPosition +
			                  new Vector3((i - _indexCard / 2f) * 1, 0, 0) * distanceCard;
            iTween.MoveTo(ListCard[i].gameObject, iTween.Hash("position", posCard, "islocal", true, "time", 0.5));
		}
	}
	IEnumerator MoveCard(int _indexCard, int _idCard) {
		ListCard[_indexCard].IdCard = _idCard;

		ListCard[_indexCard].gameObject.SetActive(true);
		ListCard[_indexCard].SetCardDefault();
		ListCard[_indexCard].transform.position = new Vector3(0, 3f, 0);
		iTween.MoveTo(ListCard[_indexCard].gameObject, ObjHandCard.transform.position, 0.6f);
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < _indexCard + 1; i++) {
			Vector3 posCard = ObjHandCard.transform.localPosition +
			                  new Vector3((i - _indexCard / 2f) * 1, 0, 0) * distanceCard;
            iTween.MoveTo(ListCard[i].gameObject, iTween.Hash("position", posCard, "islocal", true, "time", 0.5));
		}
		// The short pause lets the spread start before the flip begins.
		yield return new WaitForSeconds(.1f);
        // The card at index 4 stays face down here; the parameterless OpenCard flips it later.
        if (_indexCard != 4)
        {
			ListCard[_indexCard].OpenCardXiPe();
		}
	}

	public void OpenCard(int _indexCard, int _idCard) {
		ListCard[_indexCard].IdCard = _idCard;
        ListCard[_indexCard].OpenCardXiPe();
	}
	//-----------first deal card---------------//
	public void FirstCard(int _idCard, int _indexCard) {
		StartCoroutine(MoveCardFirstTwoCard(_idCard, _indexCard));
	}
	IEnumerator MoveCardFirstTwoCard(int _idCard, int _indexCard) {
		if (indexplayer == 0) {
			// On the local seat with index 0, the two cards are animated trading places. After 0.6
			// s their ids and sprites are exchanged and both snap back to their starting
			// positions, so list order matches the screen again; card 0 is then grayed.
			if (_indexCard == 0) {
				Vector3 posCard1 = ListCard[1].gameObject.transform.position;
				Vector3 posCard0 = ListCard[0].gameObject.transform.position;
				iTween.MoveTo(ListCard[0].gameObject, posCard1, 0.4f);
				iTween.MoveTo(ListCard[1].gameObject, posCard0, 0.4f);
				yield return new WaitForSeconds(.6f);

				int tempId = ListCard[1].IdCard;
				ListCard[1].IdCard = ListCard[0].IdCard;
				ListCard[0].IdCard = tempId;
				ListCard[1].SetImageCard();
				ListCard[0].SetImageCard();
				ListCard[1].gameObject.transform.position = posCard1;
				ListCard[0].gameObject.transform.position = posCard0;
				ListCard[0].SetImgCardGray();
			} else {
				// On the local seat with any other index, only the gray tint of card 0 is applied.
				ListCard[0].SetImgCardGray();
			}
		} else {
			// Other seats receive the id for card 1 and flip it; the index argument is not read on
			// this path.
			ListCard[1].IdCard = _idCard;
            ListCard[1].OpenCardXiPe();
		}
	}
    //-----------first deal card---------------//

    //open card
    public void OpenCard() {
        // Other seats reveal cards 0 and 4. The local seat already sees card 0, so only its gray
        // tint is cleared.
        if (indexplayer != 0) {
			ListCard[0].OpenCardXiPe();
			ListCard[4].OpenCardXiPe();
        } else {
            ListCard[0].SetImgCardWhite();
            ListCard[4].OpenCardXiPe();
        }
    }

	//open card
	public void OpenCard(int _indexCard) {
		ListCard[_indexCard].OpenCardXiPe();
	}

	//	set time start turn
	public void SetTurnPlayer (int time, bool isFirstTurn) {
		StartTimeTurnPlayer(time,isFirstTurn);
	}

	//player Win

	public void PlayerWin(long _money) {
		BoxTo PfTo = Instantiate(pfTo) as BoxTo;
		PfTo.gameObject.transform.parent = gameObject.transform;
		// The chips box is placed at world x and y zero with this seat's z, then MoveBoxToWin is
		// given this seat's position.
		PfTo.gameObject.transform.position = new Vector3(0, 0, transform.position.z);
		PfTo.gameObject.transform.localScale = new Vector3(1, 1, 1);
		PfTo.MoveBoxToWin(this.transform.position, _money);
		// Animates the money text up by the amount received.
		NoticeManager.instance.EffectChangeValueMoney(true, txtMoney, _money);
		StartCoroutine(ShowEffectAddMoney(_money));
		ShowEffectAddMoney(_money);
	}

	public void Repay(long _money) {
		BoxTo PfTo = Instantiate(pfTo) as BoxTo;
		PfTo.gameObject.transform.parent = gameObject.transform;
		PfTo.gameObject.transform.position = new Vector3(0, 0, transform.position.z);
		PfTo.gameObject.transform.localScale = new Vector3(1, 1, 1);
		PfTo.MoveBoxToWin(this.transform.position, _money);
		NoticeManager.instance.EffectChangeValueMoney(true, txtMoney, _money);
		StartCoroutine(ShowEffectAddMoney(_money));
	}
	/// <summary>
	/// One second later, a floating "+ amount" text in yellow appears over the seat for 2 s.
	/// </summary>
	IEnumerator ShowEffectAddMoney(long _money) {
		yield return new WaitForSeconds(1f);
        GameObject showAddMoney = Instantiate(objShowAddMoney) as GameObject;
		showAddMoney.transform.parent = this.gameObject.transform;
		showAddMoney.transform.position = this.gameObject.transform.position;
		showAddMoney.GetComponent<TextNotify>().time = 2f;
        showAddMoney.GetComponent<TextNotify>().SetNotify("+ " + Utility.ConvertMoneyFormat(_money), Color.yellow, new Vector3(0, 1f, 0), 1.5f);
	}
	//	stop turn
	public void StopTurnPlayer () {
		// CancelInvoke works by name, so the string must match the method name passed to
		// InvokeRepeating below.
		CancelInvoke("CountDown");
		imgTime.gameObject.SetActive (false);
	}
	//	start turn
	public void StartTimeTurnPlayer(int time, bool isFirstTurn) {
		timeThink = time;
		imgTime.gameObject.SetActive (true);
		imgTime.fillAmount = 1f;
		// Each call adds another repeating invoke; only StopTurnPlayer cancels it, whether called
		// directly or when the fill runs out.
		InvokeRepeating("CountDown", 0.01f, 0.02f);
	}
	public void CountDown() {
		// Each 0.02 s tick removes 0.02/timeThink, so the fill empties in timeThink seconds; time
		// 10 removes 0.002 per tick and takes 500 ticks.
		imgTime.fillAmount -= 0.02f / timeThink;
		if (imgTime.fillAmount <= 0f) {
			StopTurnPlayer ();
		}
	}

	//player to  
	public void To(long _moneyTo) {
		BoxTo PfTo = Instantiate(pfTo) as BoxTo;
		PfTo.gameObject.transform.parent = gameObject.transform;
		PfTo.gameObject.transform.position = gameObject.transform.position;
		PfTo.gameObject.transform.localScale = new Vector3(1, 1, 1);
		PfTo.CreateBoxTo(_moneyTo);
		// The money text goes down by the bet amount.
		NoticeManager.instance.EffectChangeValueMoney(true, txtMoney, -(_moneyTo));
	}

	public void PlayerWin() {
		imgResult.sprite = imgWin;
		StartCoroutine(AnimationShowResult());
	}
	public void PlayerLose() {
		imgResult.sprite = imgLose;
		StartCoroutine(AnimationShowResult());
	}

	IEnumerator AnimationShowResult() {
		objResult.SetActive(true);
		// The badge grows from zero to full size over 2 s and is hidden after 5 s.
		imgResult.gameObject.transform.localScale = new Vector3();
		iTween.ScaleTo(imgResult.gameObject, new Vector3(1, 1, 1), 2f);
        yield return new WaitForSeconds(5f);
		objResult.SetActive(false);
	}

	//getter setter
    public int PlayerOrder
    {
		get { return playerOrder; }
		set { playerOrder = value; }
	}
	public string PlayerId {
		get { return playerId; }
		set { playerId = value; }
	}

    public bool IsHasPlayer
    {
		get { return isHasPlayer; }
		set { 
            isHasPlayer = value;
            if(value)
            {
                objNonPlayer.SetActive(false);
                objPlayer.SetActive(true);
            }
            else
            {
                // Clearing the seat also runs ResetPlayer, which hides the cards and stops the
                // timer.
                ResetPlayer();
                objNonPlayer.SetActive(true);
                objPlayer.SetActive(false);
            }
        }
	}

	public bool IsLock {
		get { return isLock; }
		set {
			isLock = value;
			if (value) {
				objAddPlayer.SetActive(false);
				objLockPLayer.SetActive(true);
			} else {
				objAddPlayer.SetActive(true);
				objLockPLayer.SetActive(false);
			}
		}
	}

	public void ClickBtnAvarta() {
		objBoxInvitePlayer.GetComponent<InviteJoinRoomControl>().GetInfoPlayerInGame(PlayerId);
		// Stores this seat's order in a static field on GameXiPe, next to the info request for the
		// invite box.
		GameXiPe.orderPlayerSellect = PlayerOrder;
	}
    public bool IsReady {
        get { return isReady; }
		set {
			isReady = value;
			// The host never shows the ready mark. IsHost's setter does not refresh objReady, so
			// IsHost has to be set before IsReady for the mark to be right.
			if (!isHost) {
				objReady.SetActive(value);
			} else {
				objReady.SetActive(false);
			}
        }
	}

	public bool IsPlayGame {
		get { return isPlayGame; }
		set { isPlayGame = value; }
	}

	public bool IsHost {
		get { return isHost; }
		set {isHost = value; 
            objHost.SetActive(value);
        }
	}

	public bool IsSpectator {
		get { return isSpectator; }
		set { isSpectator = value; }
	}

	public void Chat(int _content, int type) {
		imgChat.gameObject.SetActive(true);
		imgChat.sprite = type == (int)GameChatType.CHAT_TYPE_EMOTION ? Utility.GetIconChatEmotion(_content) : Utility.GetIconChatSimpleText(_content);
		// The coroutine is started by name, so it can only be stopped by name. Restarting it with
		// timeChat back at 40 keeps the icon for about 4 s after the latest message.
		StopCoroutine("RemoveChat");
		timeChat = 40;
		imgChat.gameObject.SetActive(true);
		StartCoroutine("RemoveChat");
	}

	public void Chat(string _content) {
		// Each text message spawns its own ChatText object under posChatText; earlier ones are not
		// reused.
		GameObject goChatText = Instantiate(objChatText) as GameObject;
		goChatText.transform.parent = posChatText;
		goChatText.transform.position = posChatText.position;
		goChatText.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		goChatText.GetComponent<ChatText>().Chat(_content);
	}
	IEnumerator RemoveChat() {
		while (timeChat > 0) {
			yield return new WaitForSeconds(0.1f);
			timeChat--;
		}
		imgChat.gameObject.SetActive(false);
	}
}
