/*
 * Drives one seat's on-screen state at a Mau Binh table: each property setter switches panels,
 * sprites and texts as soon as a flag such as ready, active, host, finish, lock or spectator
 * changes, so callers set properties rather than touch the UI directly. A round runs
 * StateStartGame to reset the seat, then IsPlayGame and IsFinish while cards are arranged, then
 * ShowCard once per limb with the chi won or lost, and finally CheckAll for the totals.
 * PlayerCards must be set before any card display, because the limb displays read fixed indices 0
 * to 12. The chat methods show bubbles that a shared tick counter hides again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MauBinhPlayer : MonoBehaviour {
	/// <summary>
	/// Shown exactly when the seat is inactive; the IsActive setter keeps it the inverse of
	/// isActive.
	/// </summary>
	public GameObject objNonActive;
	private string idPlayer;
	private string namePlayer;
	private int money;
	private int level;
	private int order;
	private int[] Card;
	private bool isReady = false;
	private bool isActive = false;
	private bool isFinish;
	private bool isPlayGame = false;
	private bool isHost;
	private bool isLock;
	private bool isSpectator;
	public Sprite imgErr;
	public GameObject objCheck;
	public GameObject objPlayGame;
	public Text txtState;
	public List<Image> imgTextNotifyLimbs;
	public GameObject objLimbs1;
	public GameObject objLimbs2;
	public GameObject objLimbs3;
	public GameObject objPopResult;
	public GameObject btnAvarta;
	public GameObject objCards;
	public GameObject ShowLimbsCard;
	public Text txtResult;
	public Text txtMoney;
	public List<Image> listImgCard;
	public List<Sprite> listImgState;
	public Image imgState;
	public List<Image> imaCard;
	public Image imgTypeLimbsCard;
	public Image imgHost;
	public Image imgResult;
	public GameObject mCanvas;
	public List<Sprite> listImgResurt;
	public GameObject objShowMoney;
	public Image imgNonPlayer;
	public List<Sprite> listImgPlayer;
	public Text txtChat;
	public Image imgChat;
	public Image imgChatSimple;
	public Text txtNamePlayer;
	public Text txtMoneyPlayer;
	/// <summary>
	/// The hand is read by position: indices 0–4 form limb 1, 5–9 limb 2 and 10–12 limb 3, matching
	/// the three ShowLimbs methods.
	/// </summary>
	private CardMauBinh[] playerCard;
	/// <summary>
	/// Counts limbs shown with a negative result since the last ShowLimbs3; CheckAll marks all
	/// three notify slots with the error sprite when it reaches 3.
	/// </summary>
	private int numLoseLimbs;
	public AudioClip audioWin;
	public AudioClip audioLose;
	public Image imgLock;
	public GameObject objChatText;
	public GameObject objShowChat;
	public GameObject objBoxInvitePlayer;
	/// <summary>
	/// Remaining 0.1-second ticks before the chat bubbles are hidden; CloseChat sets it and
	/// RemoveChat counts it down.
	/// </summary>
	private int timeChat = 40;

	/// <summary>
	/// Greys the avatar for a spectator and restores it to white otherwise; btnAvarta must carry an
	/// Image component.
	/// </summary>
	public bool IsSpectator {
		get {
			return isSpectator;
		}
		set {
			isSpectator = value;
			if (isSpectator) {
				btnAvarta.GetComponent<Image>().color = Color.gray;
			} else {
				btnAvarta.GetComponent<Image>().color = Color.white;
			}
		}
	}

	public CardMauBinh[] PlayerCards {
		get {
			return playerCard;
		}
		set {
			playerCard = value;
		}
	}

	/// <summary>
	/// Resets the seat for a new round by clearing the spectator and ready flags and hiding the
	/// play, result, card and limb panels.
	/// </summary>
	public void StateStartGame() {
		objPlayGame.SetActive(false);
		IsSpectator = false;
		imgState.sprite = listImgState[0];
		IsReady = false;
		isPlayGame = false;
		objPopResult.SetActive(false);
		objCards.SetActive(false);
		ShowLimbsCard.SetActive(false);
		ShowReady();
	}

	public void ShowInfor(string name, long money, int avatar) {
		txtNamePlayer.text = name;
		txtMoneyPlayer.text = Utility.ConvertMoneyFormat(money);
		btnAvarta.GetComponent<Image>().sprite = Utility.GetAvatarGame(avatar);
	}

	/// <summary>
	/// Activates the seat first, which makes the game object visible, then records order and id,
	/// and applies the ready flag through IsReady so the check mark updates.
	/// </summary>
	public void CreatePlayer(string _id, int _order, bool _isReady) {
		IsActive = true;
		IsReady = IsReady;
		order = _order;
		idPlayer = _id;
		IsReady = _isReady;
		objPopResult.SetActive(false);
	}

	/// <summary>
	/// The check mark appears only for a non-host seat that is ready; a host seat never shows it.
	/// </summary>
	public void ShowReady() {
		if (!isHost) {
			if (IsReady) {
				objCheck.SetActive(true);
			} else {
				objCheck.SetActive(false);
			}
		} else {
			objCheck.SetActive(false);
		}
	}

	/// <summary>
	/// Setting the flag refreshes the check mark immediately through ShowReady.
	/// </summary>
	public bool IsReady {
		get {
			return isReady;
		}
		set {
			isReady = value;
			ShowReady();
		}
	}

	/// <summary>
	/// Assigning an id also activates the seat.
	/// </summary>
	public string IdPlayer {
		get {
			return idPlayer;
		}
		set {
			IsActive = true;
			idPlayer = value;
		}
	}

	/// <summary>
	/// Deactivating hides the whole game object, clears ready and shows objNonActive in its place;
	/// activating does the reverse.
	/// </summary>
	public bool IsActive {
		get {
			return isActive;
		}
		set {
			isActive = value;
			gameObject.SetActive(isActive);
			if (!isActive) {
				IsReady = false;
			}
			objNonActive.SetActive(!isActive);
		}
	}

	/// <summary>
	/// True pairs the finished label with listImgState[1], and false pairs the arranging label with
	/// listImgState[0].
	/// </summary>
	public bool IsFinish {
		get {
			return isFinish;
		}
		set {
			isFinish = value;
			if (isFinish) {
				txtState.text = "Xếp xong";
				imgState.sprite = listImgState[1];
			} else {
				txtState.text = "Đang xếp";
				imgState.sprite = listImgState[0];
			}
		}
	}

	/// <summary>
	/// When play starts, IsFinish is reassigned its own value so the state text and sprite are
	/// redrawn on the panel that has just become visible.
	/// </summary>
	public bool IsPlayGame {
		get {
			return isPlayGame;
		}
		set {
			isPlayGame = value;
			if (isPlayGame) {
				objPlayGame.SetActive(true);
				IsFinish = IsFinish;
			} else {
				objPlayGame.SetActive(false);
			}
		}
	}

	public int Order {
		get {
			return order;
		}
		set {
			order = value;
		}
	}

	/// <summary>
	/// Hides the play panel, opens the result popup and routes by limb: 3 and 2 go to their own
	/// methods, and any other value goes to limb 1.
	/// </summary>
	public void ShowCard(int _win, int _limbs) {
		objPlayGame.SetActive(false);
		objPopResult.SetActive(true);
		if (_limbs == 3) {
			ShowLimbs3(_win);
		} else if (_limbs == 2) {
			ShowLimbs2(_win);
		} else {
			ShowLimbs1(_win);
		}
	}

	/// <summary>
	/// Fills imaCard from playerCard; arrImage is indexed at the card id plus one, so id 0 uses
	/// arrImage[1]. imaCard needs at least as many entries as the hand has cards.
	/// </summary>
	public void SetImageCard() {
		objCards.SetActive(true);
		for (int i = 0; i < playerCard.Length; i++) {
			imaCard[i].sprite = GameMauBinh.arrImage[playerCard[i].IdCard + 1];
		}
	}

	/// <summary>
	/// Shows cards 0–4 and their hand-type sprite; when CheckErr flags the hand, the last
	/// imgTypeLimbs sprite replaces the type. A positive _win shows moneyRoom times _win, so room
	/// 1000 with 2 chi gives +2000; a negative one also increments numLoseLimbs.
	/// </summary>
	public void ShowLimbs1(int _win) {
		imgResult.gameObject.SetActive(false);
		ShowLimbsCard.SetActive(true);
		for (int i = 0; i < 5; i++) {
			listImgCard[i].gameObject.SetActive(true);
			listImgCard[i].sprite = GameMauBinh.arrImage[playerCard[i].IdCard + 1];
		}
		int typeLimbs = (int)RulesMauBinh.CheckLimbsCard(RulesMauBinh.LimbsCard(playerCard, 1));
		if (RulesMauBinh.CheckErr(playerCard)) {
			imgTypeLimbsCard.sprite = GameMauBinh.imgTypeLimbs[GameMauBinh.imgTypeLimbs.Count - 1];
		} else {
			imgTypeLimbsCard.sprite = GameMauBinh.imgTypeLimbs[typeLimbs];
		}
		if (_win > 0) {
			txtResult.text = "Thắng " + _win + " chi";
			txtMoney.text = "+" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * _win);
			txtMoney.color = Color.yellow;
		} else if (_win == 0) {
			txtResult.text = "Hòa";
			txtMoney.text = "+ 0";
			txtMoney.color = Color.white;
		} else {
			numLoseLimbs++;
			txtResult.text = "Thua " + _win + " chi";
			txtMoney.text = "" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * _win);
			txtMoney.color = Color.gray;
		}
	}

	/// <summary>
	/// Works like ShowLimbs1, but for cards 5–9 of the second limb.
	/// </summary>
	public void ShowLimbs2(int _win) {
		imgResult.gameObject.SetActive(false);
		ShowLimbsCard.SetActive(true);
		for (int i = 0; i < 5; i++) {
			listImgCard[i].gameObject.SetActive(true);
			listImgCard[i].sprite = GameMauBinh.arrImage[playerCard[i + 5].IdCard + 1];
		}
		int typeLimbs = (int)RulesMauBinh.CheckLimbsCard(RulesMauBinh.LimbsCard(playerCard, 2));
		if (RulesMauBinh.CheckErr(playerCard)) {
			imgTypeLimbsCard.sprite = GameMauBinh.imgTypeLimbs[GameMauBinh.imgTypeLimbs.Count - 1];
		} else {
			imgTypeLimbsCard.sprite = GameMauBinh.imgTypeLimbs[typeLimbs];
		}
		if (_win > 0) {
			txtResult.text = "Thắng " + _win + " chi";
			txtMoney.text = "+" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * _win);
			txtMoney.color = Color.yellow;
		} else if (_win == 0) {
			txtResult.text = "Hòa";
			txtMoney.text = "+ 0";
			txtMoney.color = Color.white;
		} else {
			numLoseLimbs++;
			txtResult.text = "Thua " + _win + " chi";
			txtMoney.text = "" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * _win);
			txtMoney.color = Color.gray;
		}
	}

	/// <summary>
	/// Shows the three-card limb (indices 10–12) in the middle slots 1–3 and hides slots 0 and 4.
	/// Only this method resets numLoseLimbs, so the count CheckAll relies on is right only when
	/// this limb is shown before limbs 2 and 1. It also hides the notify images left over from the
	/// previous round.
	/// </summary>
	public void ShowLimbs3(int _win) {
		imgTextNotifyLimbs[0].gameObject.SetActive(false);
		imgTextNotifyLimbs[1].gameObject.SetActive(false);
		imgTextNotifyLimbs[2].gameObject.SetActive(false);
		numLoseLimbs = 0;
		imgResult.gameObject.SetActive(false);
		ShowLimbsCard.SetActive(true);
		listImgCard[0].gameObject.SetActive(false);
		listImgCard[4].gameObject.SetActive(false);
		for (int i = 0; i < 3; i++) {
			listImgCard[i + 1].gameObject.SetActive(true);
			listImgCard[i + 1].sprite = GameMauBinh.arrImage[playerCard[i + 10].IdCard + 1];
		}
		int typeLimbs = (int)RulesMauBinh.CheckLimbs3(RulesMauBinh.LimbsCard(playerCard, 3));
		if (RulesMauBinh.CheckErr(playerCard)) {
			imgTypeLimbsCard.sprite = GameMauBinh.imgTypeLimbs[GameMauBinh.imgTypeLimbs.Count - 1];
		} else {
			imgTypeLimbsCard.sprite = GameMauBinh.imgTypeLimbs[typeLimbs];
		}
		if (_win > 0) {
			txtResult.text = "Thắng " + _win + " chi";
			txtMoney.text = "+" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * _win);
			txtMoney.color = Color.yellow;
		} else if (_win == 0) {
			txtResult.text = "Hòa";
			txtMoney.text = "+ 0";
			txtMoney.color = Color.white;
		} else {
			txtResult.text = "Thua " + _win + " chi";
			txtMoney.text = "" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * _win);
			txtMoney.color = Color.gray;
			numLoseLimbs++;
		}
	}

	/// <summary>
	/// Shows the outcome for the whole hand. The total is _Win, plus _chiAt when isChiAt is set;
	/// _Win 2 with _chiAt -1 gives 1. Positive totals are paid at 97 percent (room 1000 and total 3
	/// give 3000*97/100 = 2910), while losses use the full moneyRoom times total. Each branch
	/// spawns a floating money text.
	/// </summary>
	public void CheckAll(int _Win, int _chiAt, bool isChiAt) {
		IsPlayGame = false;
		ShowLimbsCard.SetActive(false);
		objPopResult.SetActive(true);
		SetImageCard();
		string result = "";
		int total = _Win;
		if (_Win > 0) {
			result = "Thắng " + _Win + " Chi";
		} else if (_Win == 0) {
			result = "Hòa " + _Win + " Chi";
		} else {
			result = "Thua " + _Win + " Chi";
		}
		if (isChiAt) {
			total = _Win + _chiAt;
			if (_chiAt >= 0) {
				result = result + "\n Thắng " + _chiAt + " chi At";
			} else if (_chiAt < 0) {
				result = result + "\n Thua " + _chiAt + " chi At";
			} else {
				result = result + "\n " + _chiAt + " chi At";
			}
		}
		if (total > 0) {
			// Multiplying by 97 before dividing by 100 keeps the fraction that dividing first
			// would drop.
			NoticeManager.instance.EffectChangeValueMoney(true, txtMoneyPlayer, GameMauBinh.moneyRoom * total * 97L / 100L);
			txtResult.text = result;
			txtMoney.text = "+" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * total * 97L / 100L);
			txtMoney.color = Color.yellow;
			imgResult.gameObject.SetActive(true);
			imgResult.sprite = listImgResurt[0];
			GameObject objMoney = Instantiate(objShowMoney) as GameObject;
			objMoney.transform.parent = mCanvas.transform;
			objMoney.transform.position = transform.position;
			objMoney.GetComponent<TextNotify>().time = 2f;
			objMoney.GetComponent<TextNotify>().SetNotify("+ " + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * total * 97L / 100L), Color.yellow, new Vector3(0f, 1f, 0f), 1.5f);
			// Other players' seats get an extra effect on the middle notify image; the local
			// player's win effect is played further down instead.
			if (!idPlayer.Equals(GameConfig.User.IdUser)) {
				NoticeManager.instance.ShowEffect(2, imgTextNotifyLimbs[1].gameObject.transform.position, imgTextNotifyLimbs[1].gameObject, false, 10f);
			}
		} else if (total == 0) {
			txtResult.text = result;
			txtMoney.text = "+ 0";
			txtMoney.color = Color.white;
			imgResult.sprite = listImgResurt[1];
			GameObject objMoney = Instantiate(objShowMoney) as GameObject;
			// The local player's floating text is parented to the canvas; other players' text is
			// parented to this seat.
			if (idPlayer.Equals(GameConfig.User.IdUser)) {
				objMoney.transform.parent = mCanvas.transform;
			} else {
				objMoney.transform.parent = transform;
			}
			objMoney.transform.position = transform.position;
			objMoney.GetComponent<TextNotify>().time = 2f;
			objMoney.GetComponent<TextNotify>().SetNotify("+ " + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * total), Color.white, new Vector3(0f, 1f, 0f), 1.5f);
		} else {
			NoticeManager.instance.EffectChangeValueMoney(true, txtMoneyPlayer, GameMauBinh.moneyRoom * total);
			txtResult.text = result;
			txtMoney.text = "" + Utility.ConvertMoneyFormat(GameMauBinh.moneyRoom * total);
			txtMoney.color = Color.gray;
			imgResult.sprite = listImgResurt[2];
			GameObject objMoney = Instantiate(objShowMoney) as GameObject;
			if (idPlayer.Equals(GameConfig.User.IdUser)) {
				objMoney.transform.parent = mCanvas.transform;
			} else {
				objMoney.transform.parent = transform;
			}
			objMoney.transform.position = transform.position;
			objMoney.GetComponent<TextNotify>().time = 2f;
			objMoney.GetComponent<TextNotify>().SetNotify("- " + Utility.ConvertMoneyFormat(System.Math.Abs(GameMauBinh.moneyRoom * total)), Color.gray, new Vector3(0f, 1f, 0f), 1.5f);
			// Three losing limbs counted by the ShowLimbs calls put the error sprite on all three
			// notify slots.
			if (numLoseLimbs == 3) {
				imgTextNotifyLimbs[1].sprite = imgErr;
				imgTextNotifyLimbs[2].sprite = imgErr;
				imgTextNotifyLimbs[0].sprite = imgErr;
				imgTextNotifyLimbs[0].gameObject.SetActive(true);
				imgTextNotifyLimbs[1].gameObject.SetActive(true);
				imgTextNotifyLimbs[2].gameObject.SetActive(true);
			}
		}
		imgResult.gameObject.SetActive(true);
		// Only the local player hears the result sound, and a draw plays the win sound. A special
		// whole hand hides imgResult here.
		if (idPlayer.Equals(GameConfig.User.IdUser)) {
			if (total >= 0) {
				if (RulesMauBinh.CheckMauBinh(playerCard) != RulesMauBinh.TypeMauBinh.NO_MAU_BINH) {
					imgResult.gameObject.SetActive(false);
				}
				SoundManager.instance.PlaySingle(audioWin, 0);
				NoticeManager.instance.ShowEffect(2, transform.position, mCanvas.gameObject, false, 10f);
			} else {
				SoundManager.instance.PlaySingle(audioLose, 0);
			}
		}
		// A special whole hand replaces the limb notices with its type sprite in the middle slot,
		// indexed by the enum value; for the local player the outer slots also get that sprite
		// while they stay hidden.
		if (RulesMauBinh.CheckMauBinh(playerCard) != RulesMauBinh.TypeMauBinh.NO_MAU_BINH) {
			imgTextNotifyLimbs[0].gameObject.SetActive(false);
			imgTextNotifyLimbs[1].gameObject.SetActive(true);
			imgTextNotifyLimbs[2].gameObject.SetActive(false);
			imgTextNotifyLimbs[1].sprite = GameMauBinh.imgTypeMauBinh[(int)RulesMauBinh.CheckMauBinh(playerCard)];
			NoticeManager.instance.ShowEffect(4, imgTextNotifyLimbs[1].gameObject.transform.position, imgTextNotifyLimbs[1].gameObject, false, 10f);
			if (idPlayer.Equals(GameConfig.User.IdUser)) {
				imgTextNotifyLimbs[0].sprite = GameMauBinh.imgTypeMauBinh[(int)RulesMauBinh.CheckMauBinh(playerCard)];
				imgTextNotifyLimbs[2].sprite = GameMauBinh.imgTypeMauBinh[(int)RulesMauBinh.CheckMauBinh(playerCard)];
			}
		}
	}

	public void ShowResults() {
	}

	/// <summary>
	/// A host cannot be ready, so becoming host clears the flag and hides the check mark.
	/// </summary>
	public bool IsHost {
		get {
			return isHost;
		}
		set {
			isHost = value;
			imgHost.gameObject.SetActive(isHost);
			if (isHost) {
				IsReady = false;
			}
		}
	}

	/// <summary>
	/// A locked seat shows the lock image and hides the empty-seat image; unlocking swaps them
	/// back.
	/// </summary>
	public bool IsLock {
		get {
			return isLock;
		}
		set {
			isLock = value;
			if (isLock) {
				imgNonPlayer.gameObject.SetActive(false);
				imgLock.gameObject.SetActive(true);
				imgNonPlayer.sprite = listImgPlayer[1];
			} else {
				imgNonPlayer.gameObject.SetActive(true);
				imgLock.gameObject.SetActive(false);
				imgNonPlayer.sprite = listImgPlayer[0];
			}
		}
	}

	/// <summary>
	/// Shows an emotion icon and schedules the bubbles to hide after 4 seconds, which is 40 ticks.
	/// </summary>
	public void ChatImage(int content) {
		imgChat.gameObject.SetActive(true);
		imgChat.sprite = Utility.GetIconChatEmotion(content);
		StartCoroutine(CloseChat(4));
	}

	public void ChatImageSimple(int content) {
		imgChatSimple.gameObject.SetActive(true);
		imgChatSimple.sprite = Utility.GetIconChatSimpleText(content);
		StartCoroutine(CloseChat(4));
	}

	/// <summary>
	/// Text chat spawns its own object under objShowChat at txtChat's position instead of writing
	/// into txtChat.
	/// </summary>
	public void ChatText(string content) {
		GameObject objChat = Instantiate(objChatText) as GameObject;
		objChat.transform.parent = objShowChat.transform;
		objChat.transform.position = txtChat.gameObject.transform.position;
		objChat.GetComponent<ChatText>().Chat(content);
	}

	/// <summary>
	/// Sets the shared counter to time*10 ticks of 0.1 s and starts RemoveChat to count it down.
	/// </summary>
	private IEnumerator CloseChat(int time) {
		timeChat = time * 10;
		StartCoroutine(RemoveChat());
		yield return null;
	}

	/// <summary>
	/// Once the counter reaches zero, hides both icon bubbles and the chat text and clears that
	/// text.
	/// </summary>
	private IEnumerator RemoveChat() {
		while (timeChat > 0) {
			yield return new WaitForSeconds(0.1f);
			timeChat--;
		}
		imgChat.gameObject.SetActive(false);
		imgChatSimple.gameObject.SetActive(false);
		txtChat.gameObject.SetActive(false);
		txtChat.text = "";
	}

	/// <summary>
	/// Asks the invite box for the clicked seat's player info and records which player is being
	/// shown.
	/// </summary>
	public void ClickBtnAvarta() {
		objBoxInvitePlayer.GetComponent<InviteJoinRoomControl>().GetInfoPlayerInGame(idPlayer);
		GameMauBinh.idShowInforPlayer = idPlayer;
	}
}
