using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Base seat view for one player at the table. The card-handling members are virtual and empty
/// here, so a seat subclass supplies the actual card layout.
/// </summary>
public class PhomPlayer : MonoBehaviour {
    // Spacing of the cards in the local player's hand, and of the small cards on the table.
    protected const float DISTANCE_CARD_NORMAL = 60f, DISTANCE_CARD_SMALL = 30f;
    public GamePhom gamePhom;
    public RectTransform rectTransform; // RectTransform cua chinh doi tuong nay
	public Text txtAlert;
	public Text txtUserName;
	public Text txtUserMoney;
	public Image imgAvatar;
	public GameObject objHost;
	public GameObject objUI;
	public Image objResult;
	public Text txtScore;
	public GameObject objWinLose;
	public Text txtMoneyWinLose;
	public Text txtWinLose;
    public Text chatMessage;
    public Image chatEmotion;
    public Image chatSimpleMessage;

	public Image imgTime; // Thoi gian suy nghi danh bai

    public GameObject objReady; // doi tuong de hien thi ContentReady
    public GameObject objCardHits; // gameobject cua cac bai tung choi
    public GameObject objCardInHands; // gameobject cua bai tren tay
    public GameObject objCardRemains; // gameobject cua bai thua
    public GameObject objPhoms; // gameobject cua bai ha phom
    public List<GameObject> objPhomCards; // cac thu bai ha
    public PhomCard objCard; // doi tuong gameobject cua 1 card

    public bool isFire; // dánh bại thối tổng
    protected bool ready; // trạng thái của user (true:san sang, false: chua san sang)
    protected int order; // thá»© tá»± cá»§a user
    protected string idUser;
    protected PhomHand cardInHands; // Bài lấy trên tay
    protected PhomHand cardHits; // Bài đã đánh
    protected PhomHand cardCatchs; // Bài đã bắt
    protected List<PhomHand> phoms; // cac bai da ha phom
    protected PhomHand cardRemains; // Bài thừa
    private bool isEmpty; // User co o trong ban hay ko

    // Effect
    protected EffectSimple effectSimple;

    /// <summary>
    /// Awake runs before any other call on this component, so the hands and effect helper exist
    /// before server replies reach this seat. cardInHands is not created here and stays null until
    /// CreatePlayer or ResetPlayer runs.
    /// </summary>
    private void Awake() {
        isEmpty = true;
        idUser = string.Empty;
        order = 0;
        ready = false;
        isFire = false;
        effectSimple = new EffectSimple();
        phoms = new List<PhomHand>();
        cardHits = new PhomHand();
        cardCatchs = new PhomHand();
        cardRemains = new PhomHand();
        objWinLose.SetActive(false);
        // Chat bubbles start hidden. Each Show* chat method below reveals one of them for two
        // seconds.
        HideChat();
    }

    public void HideChat() {
        chatEmotion.gameObject.SetActive(false);
        chatMessage.gameObject.SetActive(false);
        chatSimpleMessage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike Awake, this sets the order to -1 rather than 0 and also creates the in-hand set.
    /// isEmpty keeps whatever value it had.
    /// </summary>
    public void CreatePlayer() {
        idUser = string.Empty;
        order = -1;
        ready = false;
        isFire = false;
        phoms = new List<PhomHand>();
        cardInHands = new PhomHand();
        cardHits = new PhomHand();
        cardCatchs = new PhomHand();
        cardRemains = new PhomHand();
	}

	public void ClearUserInfo () {
		txtUserMoney.text = " ";
		txtUserName.text = " ";
	}


    public virtual void SetPlayer(string _idUser, int _order) {
	}

	public void Init() {
		imgTime.gameObject.SetActive(false);
		objHost.SetActive(false);
		objReady.SetActive(false);
	}

    /// <summary>
    /// Hien thi cac bai trong hand hit
    /// </summary>
    /// <param name="cards"></param>
    public virtual void ShowCard(List<PhomCard> cards) {
    }

    /// <summary>
    /// Hien thi chat message
    /// </summary>
    /// <param name="message"></param>
    public void ShowChatMessage(string message) {
        chatMessage.text = message;
        NoticeManager.instance.Appear(chatMessage.gameObject, false, 2f);
    }

    /// <summary>
    /// Hien thi chat simple message
    /// </summary>
    /// <param name="simpleText"></param>
    public void ShowChatSimpleMessage(Sprite simpleText) {
        chatSimpleMessage.sprite = simpleText;
        NoticeManager.instance.Appear(chatSimpleMessage.gameObject, false, 2f);
    }

    /// <summary>
    /// Hien thi chat emotion
    /// </summary>
    /// <param name="emotion"></param>
    public void ShowChatEmotion(Sprite emotion) {
        chatEmotion.sprite = emotion;
        NoticeManager.instance.Appear(chatEmotion.gameObject, false, 2f);
    }

    /// <summary>
    /// Set thong tin user
    /// </summary>
    /// <param name="money"></param>
    /// <param name="name"></param>
    /// <param name="avatar"></param>
    public void SetUserInfo(string money, string name, Sprite avatar) {
        txtUserName.text = name;
        txtUserMoney.text = money;
        imgAvatar.sprite = avatar;
    }

    /// <summary>
    /// Get Information of a user
    /// </summary>
    public void SetUserInfo() {
        // The reply arrives later through SetInforUserCallback, so the labels keep their previous
        // text until then.
        QuaviNixControlLibs.getInstance().GetUserInformation(idUser, SetInforUserCallback, this);
    }

    /// <summary>
    /// SetActive Player
    /// </summary>
    /// <param name="active"></param>
    public void ActivePlayer(bool active) {
        if (active) {
            imgAvatar.color = Color.white;
        }
        else {
            imgAvatar.color = Color.gray;
        }
    }

    /// <summary>
    /// SetInfor User callback
    /// </summary>
    /// <param name="json"></param>
    /// <param name="success"></param>
    public void SetInforUserCallback(bool success, JSON json) {
        // On failure the labels are left as they were. Money and avatar are parsed with long.Parse
        // and int.Parse, which throw if the field is not a number.
        if (success) {
            string id = json.ToString("externalid");
            string name = json.ToString("name");
            string money = Utility.ConvertMoneyFormat(long.Parse(json.ToString("money")));
            Sprite avatar = Utility.GetAvatarGame(int.Parse(json.ToString("avatar")));
            SetUserInfo(money, name, avatar);
        }
    }

    /// <summary>
    /// Thong bao nguoi choi thang hoac thua tien
    /// </summary>
    /// <param name="moneyAlert"></param>
    /// <param name="increase"></param>
    public void ShowAlertMoney(long moneyAlert, bool increase) {
        // The sign comes from increase, so moneyAlert is expected as an unsigned amount. For
        // example, 500 with increase false shows "-500".
        string money = " ";
        if (increase) {
            money = "+" + moneyAlert.ToString();
        }
        else {
            money = "-" + moneyAlert.ToString();
        }
        // The floating label is cloned from txtAlert. It rises 50 units over one second and is
        // destroyed when that second ends, while effectSimple animates the money label separately.
        GameObject objAlert = Instantiate(txtAlert.gameObject, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        objAlert.transform.parent = this.transform;
        // Scale and position are reset after parenting because assigning transform.parent keeps
        // the clone's world transform.
        objAlert.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        objAlert.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        objAlert.GetComponent<Text>().text = money;
        Move(objAlert.gameObject, 0f, 50f, 1f);
        StartCoroutine(DelayToDestroy(new PhomDelayToDestroy(DestroyObject), 1f, objAlert.gameObject));
        effectSimple.EffectChangeValueMoney(increase, txtUserMoney, moneyAlert, this);
    }

    /// <summary>
    /// Cho doi tuong di chuyển
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="time"></param>
    private void Move(GameObject gameObject, float x, float y, float time) {
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "time", time, "islocal", true));
    }

    /// <summary>
    /// Hien thi trang thai chu phong ban choi nay
    /// </summary>
    public void SetPlayerIsHost() {
        // The host counts as ready without showing the ready marker.
        ready = true;
        objReady.SetActive(false);
        objHost.SetActive(true);
    }

    /// <summary>
    /// Set trang thai ready (true: hien ready, false: hien huy ready)
    /// </summary>
    /// <param name="_state"></param>
    public void SetPlayerState(bool _state) {
        ready = _state;
        if (ready) {
            objReady.SetActive(true);
        }
        else {
            objReady.SetActive(false);
        }
    }

    /// <summary>
    /// Man hinh dang hoat anh chia bai
    /// </summary>
    public void Deal() {
        // This is only a deal animation. The card flies from the deck to this seat's origin over
        // one second and is then destroyed, and no hand is changed.
        PhomCard obj = Instantiate(objCard, PhomConstants.POSITION_DECK, Quaternion.identity) as PhomCard;
        obj.rectTranform.parent = rectTransform;
        // Position is set again after parenting so the flight starts from the deck position in
        // world space.
        obj.rectTranform.position = PhomConstants.POSITION_DECK;
        obj.rectTranform.localScale = PhomConstants.SCALE_CARD;
        obj.Move(0f, 0f, 1f, true);
        StartCoroutine(DelayToDestroy(new PhomDelayToDestroy(DestroyObject), 1f, obj.gameObject));
    }

    public virtual void PrepareShowCard() {
    }

    /// <summary>
    /// Dung dem thoi gian suy nghi
    /// </summary>
    public void StopTimeToThink() {
        // The string must match the one passed to InvokeRepeating in StartCountDown, or the timer
        // keeps running.
        CancelInvoke("CountDown");
        imgTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// Bắt đầu đếm thời gian suy nghĩ
    /// </summary>
    public void StartCountDown() {
        // Stop any running countdown before calling this again. Otherwise two repeating invokes
        // run and the bar drains twice as fast.
        int _time = GameConfig.RoomTime;
        imgTime.gameObject.SetActive(true);
        imgTime.fillAmount = 1f;
        // Each 0.02 s tick removes 0.02 / RoomTime of the bar, so it empties in about RoomTime
        // seconds. With RoomTime 15, each tick removes about 0.0013.
        InvokeRepeating("CountDown", 0.01f, 0.02f);
    }

    /// <summary>
    /// Dem thoi gian
    /// </summary>
    public void CountDown() {
        // Image clamps fillAmount to 0..1, so ticks after the bar is empty change nothing visible.
        imgTime.fillAmount -= 0.02f / GameConfig.RoomTime;
    }

    /// <summary>
    /// Reset lại Player
    /// </summary>
    public void ResetPlayer() {
        // ClearCard runs first, while the old hands still exist, so a subclass can remove card
        // objects before the lists are replaced.
        ClearCard();
        isFire = false;
        phoms = new List<PhomHand>();
        cardHits = new PhomHand();
        cardCatchs = new PhomHand();
        cardRemains = new PhomHand();
        cardInHands = new PhomHand();
        imgTime.gameObject.SetActive(false);
        objReady.SetActive(false);
        objResult.gameObject.SetActive(false);
        txtScore.transform.parent.gameObject.SetActive(false);
        objWinLose.SetActive(false);
    }

    /// <summary>
    /// Clear toan bo bai
    /// </summary>
    public virtual void ClearCard() {        
    }

    /// <summary>
    /// Lay 1 con bai len
    /// </summary>
    /// <param name="card"></param>
    public virtual void Take(Card card) {
    }

    /// <summary>
    /// Bat bai
    /// </summary>
    /// <param name="phomCard"></param>
    public virtual void Catch(PhomCard phomCard) {
    }

    /// <summary>
    /// Tung bai vao bai cua
    /// </summary>
    /// <param name="card"></param>
    public virtual void Hit(Card card) {
    }

    /// <summary>
    /// Ha phom
    /// </summary>
    /// <param name="hands"></param>
    public virtual void ShowPhom(List<PhomHand> hands) {
    }

    /// <summary>
    /// Phom gui bai cho thang khac
    /// </summary>
    /// <param name="cardSends"></param>
    public virtual void Send(List<PhomCard> cardSends) {
    }

    /// <summary>
    /// Đổi lại vị trí của bài
    /// </summary>
    /// <param name="phomCards"></param>
    /// <param name="space"></param>
    public void ChangePositionCard(List<PhomCard> phomCards, float space) {
        int len = phomCards.Count;
        // Cards are centred on x = 0. For example, 3 cards with space 30 sit at -30, 0 and 30.
        float begin = -(float)(len - 1)/2 * space;
        int layer = 1;/// moi lan thay doi vi tri phai thay lai layer cho the bai
        for (int i = 0; i < len; i++) {
            phomCards[i].name = phomCards[i].number.ToString();
            float x = begin + i * space;
            float y = 0f;
            phomCards[i].localPos = new Vector2(x, y);
            phomCards[i].ready = false;
            phomCards[i].layer = layer + i;
            phomCards[i].GetComponent<Image>().sprite = phomCards[i].image;
            // Sibling index sets UI draw order, so card i is drawn over card i-1. It must be
            // reapplied whenever the list order changes.
            phomCards[i].transform.SetSiblingIndex(i);
            phomCards[i].Move(phomCards[i].localPos.x, phomCards[i].localPos.y, 1f, true);
        }
    }

    /// <summary>
    /// Hien thi thoi ban
    /// </summary>
    public void ShowFire(Sprite spFire) {
        objResult.sprite = spFire;
        // SetNativeSize lets result sprites of different sizes show at their own size.
        objResult.SetNativeSize();
        objResult.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hien thi ket qua xep hang
    /// </summary>
    /// <param name="spResult"></param>
    public void SetResult(Sprite spResult) {
        objResult.sprite = spResult;
        objResult.SetNativeSize();
        objResult.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hien thi ket qua thang thua
    /// </summary>
    /// <param name="moneyWinLose"></param>
    /// <param name="win"></param>
    public void SetWinLose(long moneyWinLose, bool win) {
        // As in ShowAlertMoney, the amount is expected unsigned and the sign is added here. Only a
        // win plays effect 3.
        if (win) {
            txtWinLose.text = "Thắng";
            txtMoneyWinLose.text = "+" + moneyWinLose.ToString();
            NoticeManager.instance.ShowEffect(3, transform.position, false, 2f);
        }
        else {
            txtWinLose.text = "Thua";
            txtMoneyWinLose.text = "-" + moneyWinLose.ToString();
        }
        objWinLose.SetActive(true);
    }

    /// <summary>
    /// Hien thi diem phom
    /// </summary>
    /// <param name="score"></param>
    public void SetScore(int score) {
        txtScore.text = score.ToString();
        txtScore.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so both delay helpers stall while Time.timeScale is 0.
    /// </summary>
    protected IEnumerator DelayToHide(PhomDelayToHide call, float time, GameObject obj) {
        yield return new WaitForSeconds(time);
        call(obj);
    }

    protected void HideObject(GameObject obj) {
        obj.SetActive(false);
    }

    protected IEnumerator DelayToDestroy(PhomDelayToDestroy call, float time, GameObject obj) {
        yield return new WaitForSeconds(time);
        call(obj);
    }

    protected void DestroyObject(GameObject obj) {
        Destroy(obj);
    }

    public bool Ready {
        get {
            return ready;
        }
        set {
            ready = value;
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
    /// This is the GameObject's name, not the user's display name shown in txtUserName.
    /// </summary>
    public string Name {
        get {
            return this.name;
        }
        set {
            this.name = value;
        }
    }

    public PhomHand CardInHands {
        get {
            return cardInHands;
        }
        set {
            cardInHands = value;
        }
    }

    public PhomHand CardHits {
        get {
            return cardHits;
        }
        set {
            cardHits = value;
        }
    }

    protected PhomHand CardCatchs {
        get {
            return cardCatchs;
        }
        set {
            cardCatchs = value;
        }
    }

    public List<PhomHand> Phoms {
        get {
            return phoms;
        }
        set {
            phoms = value;
        }
    }

    protected PhomHand CardRemains {
        get {
            return cardRemains;
        }
        set {
            cardRemains = value;
        }
    }

    public bool IsEmpty {
        get {
            return isEmpty;
        }
        set {
            isEmpty = value;
        }
    }

    public string IdUser {
        get {
            return idUser;
        }
        set {
            idUser = value;
        }
    }
}
