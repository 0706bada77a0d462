/*
 * A base seat component holds a player's UI references, card lists and identity state (user id,
 * seat order, ready and live flags) and drives the seat's visuals. Subclasses supply the
 * card-creating methods HitCard, ShowCard, ShowAllCard and SetPlayer; the base versions do nothing
 * or return null. Awake must run before any card-list method, since it creates the three lists and
 * hides the win/lose, white and chat overlays. Temporary objects such as the deal animation card
 * and money alerts are removed later by the DelayToDestroy coroutine, and the think timer is
 * driven by InvokeRepeating until StopTimeToThink cancels it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Callback type DelayToDestroy invokes on a GameObject once its wait ends.
/// </summary>
public delegate void CatteDelayToDestroy(GameObject gb);

public class CattePlayer : MonoBehaviour
{
	public GameCatte gameCatte;
	public RectTransform rectTransform;

	public Text	txtAlert;
	public Text txtUserName;
	public Text txtUserMoney;
	public Image imgAvatar;
	public GameObject objHost;
	public GameObject objUI;
	public Image objResult;
	public GameObject objWinLose;
	public Text txtMoneyWinLose;
	public Text txtWinLose;
	public Image	imgWhite;

	public Text chatMessage;
	public Image chatEmotion;
	public Image chatSimpleMessage;


	public Image imgTime;
	public GameObject objReady;
	public GameObject objCardHits;
	public GameObject objCardInHands;
	public GameObject objCardCattes;
	public GameObject objCardRemains;
	public CatteCard objCard;

	protected bool ready;
	protected int order;
	protected string idUser;
	/// <summary>
	/// A seat is empty from Awake until a subclass's SetPlayer marks it occupied.
	/// </summary>
	bool isEmpty;

	public bool live;
	protected EffectSimple effectSimple;
	protected List<CatteCard> cardInHands;
	protected List<CatteCard> cardHits;
	protected List<CatteCard> cardCattes;

	public bool Ready {
		get {
			return this.ready;
		}
		set {
			this.ready = value;
		}
	}
	
	public int Order {
		get {
			return this.order;
		}
		set {
			this.order = value;
		}
	}
	
	
	/// <summary>
	/// Reads and writes the GameObject's own name, not a separate player-name field.
	/// </summary>
	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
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

	public string IdUser{
		get {
			return this.idUser;
		}
		set {
			this.idUser = value;
		}
	}
	
	// thuộc tính cho cardInHands
	public List<CatteCard> CardInHands {
		get {
			return cardInHands;
		}
		set {
			cardInHands = value;
		}
	}
	
	public List<CatteCard> CardHits {
		get {
			return cardHits;
		}
		set {
			cardHits = value;
		}
	}

	public List<CatteCard> CardCattes {
		get {
			return cardCattes;
		}
		set {
			cardCattes = value;
		}
	}

	void Awake ()
	{
		this.effectSimple = new EffectSimple ();
		this.IsEmpty = true;
		this.idUser = string.Empty;
		this.order = 0;
		this.ready = false;
		this.live = false;

		this.cardInHands = new List<CatteCard> ();
		this.cardHits = new List<CatteCard> ();
		this.cardCattes = new List<CatteCard> ();

		this.objWinLose.SetActive(false);
		this.imgWhite.gameObject.SetActive(false);
		HideChat();
	}
	
	
	/// <summary>
	/// Clears the seat with order -1, unlike Awake which uses 0, and hides the player's whole UI.
	/// </summary>
	public void CreatePlayer ()
	{
		this.IdUser = string.Empty;
		this.order = -1;
		this.ready = false;
		this.live = false;
		//Hide UI player
		this.objUI.SetActive(false);
	}

	public void HideChat()
	{
		chatEmotion.gameObject.SetActive(false);
		chatMessage.gameObject.SetActive(false);
		chatSimpleMessage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides only the timer, host and ready markers; card lists and other overlays are untouched.
	/// </summary>
	public void Init ()
	{
		this.imgTime.gameObject.SetActive (false);
		this.objHost.SetActive (false);
		this.objReady.SetActive (false);
	}
	
	public void InitCard ()
	{	

	}

	#region play card
	//Deal - chia bài
	public void Deal()
	{
		// Spawns a card at the deck position under this seat, tweens it to the seat's local origin
		// over 1 second, then destroys it after 1 second, so it only animates a deal.
		CatteCard catteDeck = Instantiate( objCard , CatteConstants.POSITION_DECK, Quaternion.identity) as CatteCard;
		
		
		catteDeck.rectTranform.parent = rectTransform;
		catteDeck.rectTranform.position = CatteConstants.POSITION_DECK;
		catteDeck.rectTranform.localScale = CatteConstants.SCALE_CARD;
		catteDeck.Move(0, 0, 1, true);
		
		StartCoroutine (DelayToDestroy (DestroyObject, 1f, catteDeck.gameObject));
	}
	
	//Bốc bài 		
	public virtual CatteCard HitCard(Card card, bool show)
	{
		return null;
	}
	
	public virtual CatteCard ShowCard(Card card)
	{
		return null;
	}

	public void ShowChatMessage(string message)
	{
		chatMessage.text = message;
		NoticeManager.instance.Appear(chatMessage.gameObject, false, 2f);
	}

	public void ShowChatSimpleMessage(Sprite simpleText)
	{
		chatSimpleMessage.sprite = simpleText;
		NoticeManager.instance.Appear(chatSimpleMessage.gameObject, false, 2f);
	}

	public void ShowChatEmotion(Sprite emotion)
	{
		chatEmotion.sprite = emotion;
		NoticeManager.instance.Appear(chatEmotion.gameObject, false, 2f);
	}

	#endregion
	#region Hide and show

	public void HideCardInHand()
	{
		for(int i = 0; i < this.cardInHands.Count; i++ ) {
			this.cardInHands[i].gameObject.SetActive(false);
		}
	}
	
	public void HideAllCard()
	{
		for ( int i = 0; i < this.cardHits.Count; i++ ) {
			this.cardHits[i].gameObject.SetActive(false);
		}
		for ( int i = 0; i < this.cardCattes.Count; i++ ) {
			this.cardCattes[i].gameObject.SetActive(false);
		}
		for( int i = 0; i < this.cardInHands.Count ; i++ ){
			this.cardInHands[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reveals the face-down card of the pair ShowCard created; cardCattes must hold at least two
	/// cards, with index 0 being the one to reveal.
	/// </summary>
	public void ShowCardHide( Card card, bool win)
	{
		CatteCard catteCardShow = this.cardCattes[0];
		catteCardShow.GetComponent<Image>().sprite = card.image;
		
		CatteCard catteCardHide = this.cardCattes[1];
		
		

		if ( win )
		{
			catteCardShow.objStrongest.SetActive( true );
		}
		
		// rotate 
		iTween.RotateTo( catteCardShow.gameObject , iTween.Hash( "z", 10, "time", 1f, "islocal", true ));
		// The two cards tilt in opposite directions, +10 and -10 degrees locally, over 1 second.
		iTween.RotateTo( catteCardHide.gameObject, iTween.Hash("z", -10, "time", 1f, "islocal", true));
		
		// Respreading with spacing 30 places the pair at -15 and 15.
		this.ChangePositionCard( this.cardCattes , 30);
	}

	public void SetResult( Sprite spResult)
	{
		objResult.sprite = spResult;
		objResult.SetNativeSize();
		objResult.gameObject.SetActive(true);
	}
	#endregion
	
	public void StopTimeToThink()
	{
		CancelInvoke("CountDown");
		this.imgTime.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// The timer image starts full and CountDown runs every 0.02 seconds until StopTimeToThink
	/// cancels it by name.
	/// </summary>
	public void StartTimeToThink()
	{
		int timeToThink = GameConfig.RoomTime; 
		
		this.imgTime.gameObject.SetActive(true);
		
		this.imgTime.fillAmount = 1;
		
		InvokeRepeating("CountDown", 0.01f, 0.02f);
	}

	public void CountDown()
	{
		// Each tick removes 0.02 / RoomTime of the fill, so the bar empties after about RoomTime
		// seconds; with RoomTime 15 that is 750 ticks.
		this.imgTime.fillAmount -= 0.02f / GameConfig.RoomTime;
	}
	
	public virtual void SetPlayer(string _idUser, int _order){

	}

	public void ActivePlayer(bool active){
		if (active) {
			imgAvatar.color = Color.white;
		}else {
			imgAvatar.color = Color.gray;
		}
	}

	#region User Info
	public void SetUserInfo()
	{
		QuaviNixControlLibs.getInstance().GetUserInformation(this.idUser, SetInforUserCallback , this);
	}

	/// <summary>
	/// On success the money and avatar fields are parsed as long and int, and int.Parse or
	/// long.Parse throws if either is not numeric; on failure the seat's info is left unchanged.
	/// </summary>
	public void SetInforUserCallback ( bool success , JSON json)
	{
		if(success){
			string externalId = json.ToString("externalid");
			string name = json.ToString("name");
			string money = Utility.ConvertMoneyFormat(long.Parse(json.ToString("money")));
			
			Sprite spAvatar = Utility.GetAvatarGame( int.Parse( json.ToString("avatar")));

			this.SetUserInfo(money, name, spAvatar);
		}
			
	}

	public void SetUserInfo( string money, string name, Sprite avatar )
	{
		this.txtUserName.text = name;
		this.txtUserMoney.text = money; 
		this.imgAvatar.sprite = avatar;

	
	}


	

	/// <summary>
	/// The sign comes from the win flag, not from the amount, so a loss of 500 shows "-500"; only a
	/// win plays the money effect.
	/// </summary>
	public void SetWinLose( long moneyWinLose , bool win)
	{
		if(win)
		{
			txtWinLose.text = "Thắng";
			txtMoneyWinLose.text = ("+" + moneyWinLose.ToString());

			//play effect money win
			NoticeManager.instance.ShowEffect(3,transform.position,false,2.0f);
		}else {
			txtWinLose.text = "Thua";
			txtMoneyWinLose.text = ("-" + moneyWinLose.ToString());
		}
		objWinLose.SetActive(true);
	}

	public void ShowAlertMoney( long moneyAlert , bool increase )
	{
		string txtAlertMoney = " ";
		
		if( increase ){
			txtAlertMoney = "+" + moneyAlert.ToString();
		}
		else
		{
			txtAlertMoney = "-" + moneyAlert.ToString();
		}
		
		// Clones the alert text under this seat at scale 1 and local origin, floats it up to local
		// (0, 50) over 1 second, and destroys it after 1 second.
		GameObject txtGb = Instantiate( txtAlert.gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		
		txtGb.transform.parent = transform;
		txtGb.GetComponent<RectTransform>().localScale = new Vector3( 1, 1, 1 );
		txtGb.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
		txtGb.GetComponent<Text>().text = txtAlertMoney;
		
		Move( txtGb.gameObject, 0, 50, 1);
		
		StartCoroutine( DelayToDestroy( DestroyObject, 1f, txtGb.gameObject));
		
		// Besides the floating alert, the money label itself is updated through effectSimple.
		this.effectSimple.EffectChangeValueMoney( increase, txtUserMoney, moneyAlert, this );
	}
	
	
	
	
	private void Move( GameObject gameObject, float x , float y , float time )
	{
		iTween.MoveTo( gameObject, iTween.Hash( "x", x, "y", y, "time", time , "islocal", true));
	}
	#endregion
	

	#region some function

	
	public void ChangePositionCard( List<CatteCard> catteCards , float space )
	{
		int arrSize = catteCards.Count;
		// Cards are centred around 0, e.g. 4 cards with space 30 give start -45 and positions -45,
		// -15, 15, 45; each is renamed by its number and has ready cleared.
		float start = -(arrSize-1.0f)/2.0f * space;
		for( int i = 0; i < arrSize ; i++ )
		{
			catteCards[i].name = catteCards[i].number.ToString();
			float x = start + i * space;
			float y = 0;
			catteCards[i].localPos = new Vector2( x , y );
			catteCards[i].ready = false;
			catteCards[i].Move( catteCards[i].localPos.x, catteCards[i].localPos.y, 1, true );
		}
	}

	#endregion
	
	/// <summary>
	/// The host is treated as ready, so the host marker replaces the ready marker.
	/// </summary>
	public void SetPlayerIsHost()
	{ 
		this.ready = true;
		this.objReady.SetActive(false);	
		this.objHost.SetActive(true);	
	}


	
	public void SetPlayerState(bool _state)
	{ 
		this.ready = _state;
		
		if( this.ready )
			this.objReady.SetActive(true);
		else
			this.objReady.SetActive(false);
		
	}
	
	
	/// <summary>
	/// Only empties the lists; the card GameObjects themselves are not destroyed here.
	/// </summary>
	public void Reset()
	{
		this.cardInHands.Clear ();
		this.cardHits.Clear ();
		this.cardCattes.Clear ();
		
		this.live = false;
		this.imgTime.gameObject.SetActive (false);
		this.objReady.SetActive (false);
		objResult.gameObject.SetActive(false);
		this.objWinLose.SetActive(false);
		this.imgWhite.gameObject.SetActive(false);
	}

	public virtual void ShowAllCard(List<CatteCard> cards)
	{
		
	}
	#region Destroy
	/// <summary>
	/// Waits the given seconds on this component's coroutine, then passes obj to call.
	/// </summary>
	protected IEnumerator DelayToDestroy( CatteDelayToDestroy call , float time , GameObject obj)
	{
		yield return new WaitForSeconds (time);
		call(obj);
	}
	
	protected void DestroyObject( GameObject obj)
	{
		Destroy (obj);
	}
	#endregion

	public void SetWhite(Sprite spWhite){
		imgWhite.sprite = spWhite;
		imgWhite.SetNativeSize();
		imgWhite.gameObject.SetActive(true);
	}
	

}
