/*
 * Runs one Mau Binh table scene in Unity. Start rebuilds the room from SmartFox persistent data.
 * Each server command is then passed, together with this instance, to MauBinhSFSResponse, and the
 * public methods below update seats, buttons and cards. Server seat orders become local seats
 * through (order - myOrder + 4) % 4, so the local player is seat 0 in objPlayers. A round goes
 * StartGame(cards, orders, time), then DealCard, then arranging and ClickSettled, then EndGame,
 * then ShowCard or ShowCardMauBinh, and finally StartGame(), which resets the table. The local
 * hand sits in the static arrCard, which ShowTypeLimbs and the zoom routines read.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities.Data;

public class GameMauBinh : GameManager
{
	
	#region cac bien bien tien

	/// <summary>
	/// Prefab cloned for every dealt card, both for the local hand and for the face-down cards
	/// flown to other seats.
	/// </summary>
	public CardMauBinh objCard;

	public AudioClip audioCountDown;
	/// <summary>
	/// am thanh ket thuc van choi
	/// </summary>
	public AudioClip audioEndGame;
	public AudioClip audioSoChi;
	public AudioClip AudioDealCard;
	public AudioClip audioJoinRoom;
	public AudioClip audioNewGame;
	public GameObject objCardUser;
	public static Sprite[] arrImage;
	public static string idShowInforPlayer;
	public Text txtMoney;
	public GameObject objNotify;
	//bat dau game
	private bool isFinish;
	private bool isStartGame;
	/// <summary>
	/// Indexed by local seat, not by server order; seat 0 is the local player.
	/// </summary>
	public List<MauBinhPlayer> objPlayers;
	/// <summary>
	/// The local hand of 13 cards: indices 0-4 form the first limb, 5-9 the second and 10-12 the
	/// third, which matches the row layout built in DealCard.
	/// </summary>
	public static CardMauBinh[] arrCard = new CardMauBinh[13];
	private int[] mCardPlayer;
	public static Image imgLimbs1, imgLimbs2, imgLimbs3;
	public static List<Sprite> imgTypeLimbs;
	public static List<Sprite> imgTypeMauBinh;
	public GameObject BtnReady, BtnSettled, BtnSetting;
	public GameObject prefabSFSResponse;

	//Chat
	public ChattingController objChattingController;
	public InviteJoinRoomControl prefabInviteJoinRoom;
	/// <summary>
	/// Button sprites are indexed as the trailing comment lists; Host, StatePlayer, Erro and
	/// ClickSettled swap among them by index.
	/// </summary>
	public List<Sprite> imgButton;//0:sẵn sàng.1:hủy sẵn sàng.2:xếp xong.3:bỏ chọn xếp xong.4:bắt đầu
	/// <summary>
	/// Server order of the local player; every seat mapping below subtracts it.
	/// </summary>
	public static int myOrder;//Vị trí của mình
	/// <summary>
	/// Server order of the host. It stays 0 when this client created the room, which equals myOrder
	/// there, so Host() shows the start button.
	/// </summary>
	public int host = 0;
	#endregion
	#region thong so tien
	/// <summary>
	/// Time move card
	/// </summary>
	public Image objTimeDown;
	/// <summary>
	/// Countdown in ticks of 0.1 s, read and decremented by TimeDown. Setting it to 0 ends the
	/// countdown.
	/// </summary>
	int timeThink;
	/// <summary>
	/// Full length of the current countdown, used as the denominator of the timer bar scale.
	/// </summary>
	private int maxTime;

	public Text txtMoneyRoom;
	public Text txtTypeRoom;
	public Text txtIndexRoom;

	public static long moneyRoom;
	public static long moneyUser;
	private int typeRoom;
	private bool isChiAt;
	private int[] indexLock;
	private bool isStatePlayerGame;
	public Audience objAudience;

	public GameObject boxChat;
	public GameObject effectBuzz;
	public Text txtChiAt;
	public GameObject objBoxExit;
	#endregion
	#region variable tien
	public GameObject objBoxBinhLung;
	public GameObject btnKick, btnAddFriend, btnRemoveFriend;
	public UnityEngine.Vector2 posPackCard;
	public List<UnityEngine.Vector2> posPlayer;
	/// <summary>
	/// Static flag, true after ZoomOut and false after ZoomIn, so other classes can tell whether
	/// the hand is in the spread-out layout.
	/// </summary>
	public static bool isMoveCard;
	#endregion
	public GameObject canvas;

	#region engine function
	// Use this for initialization
	void Start()
	{
		// Set only in the joining branch. When the server says a round is already running, the
		// client joins as audience and asks for everyone's state.
		bool start = false;
		
		//Load Du lieu va avartar
		if (SmartFoxConnection.PersistentData != null)
		{
			// Creates the SmartFox listeners first, so server replies to the requests sent below
			// are received.
			CreateSFS();
			for(int i =0;i<objPlayers.Count;i++)
			{
				// Every seat starts inactive; only seats filled from persistent data or from later
				// join events become active.
				objPlayers[i].IsActive = false;
			}
			//Lấy thông tin phòng
			bool IsCreate = SmartFoxConnection.PersistentData.GetBool("IsCreate");
			// The room creator takes order 0 and becomes host, and reads only the room settings. A
			// joining client reads the full seat list instead.
			if(IsCreate)
			{
				//tự tạo phòng
				myOrder = 0;//Mình là người đầu tiên của phòng
				objPlayers[0].CreatePlayer(GameConfig.User.IdUser, myOrder, false);
				objPlayers[0].IsHost = true;
				typeRoom = SmartFoxConnection.PersistentData.GetInt("RoomType");
				int indexRoom = SmartFoxConnection.PersistentData.GetInt("IndexRoom");
				moneyRoom = SmartFoxConnection.PersistentData.GetLong("Money");
				txtIndexRoom.text = "Bàn: " + (indexRoom + 1);
				txtMoneyRoom.text = Utility.ConvertMoneyFormat(moneyRoom);
				if(typeRoom==0)
				{
					txtTypeRoom.text = "Bình dân";
				}
				else if (typeRoom ==1)
				{
					txtTypeRoom.text = "Đại gia";
				}
				else txtTypeRoom.text = "VIP";
				//Kết nối ok => get thông tin
				QuaviNixControlLibs.getInstance().GetUserInformation(GameConfig.User.IdUser, GetInforUserCallback, this);
				Host();
				SendMessageSFS.GetInforRoom();
			}
			else
			{
				// The arrays read below are parallel: index i of IdUser, Order and PlayerState all
				// describe the same player.
				myOrder = SmartFoxConnection.PersistentData.GetInt("OrderPlayer");
				string[] idPlayers = SmartFoxConnection.PersistentData.GetUtfStringArray("IdUser");
				int[] ordersPlayer = SmartFoxConnection.PersistentData.GetIntArray("Order");
				bool[] played = SmartFoxConnection.PersistentData.GetBoolArray("PlayerState");
				host = SmartFoxConnection.PersistentData.GetInt("Host");
				moneyRoom = SmartFoxConnection.PersistentData.GetLong("Money");
				typeRoom = SmartFoxConnection.PersistentData.GetInt("RoomType");
				start = SmartFoxConnection.PersistentData.GetBool("isStartGame");
				int indexRoom = SmartFoxConnection.PersistentData.GetInt("IndexRoom");
				int[] indexLock = SmartFoxConnection.PersistentData.GetIntArray("IndexLock");
				isChiAt = SmartFoxConnection.PersistentData.GetBool("ChiAt");
				if(isChiAt)
				{
					txtChiAt.gameObject.SetActive(true);
				}
				SettingRoom(moneyRoom,typeRoom,indexRoom,indexLock);
				for (int i = 0; i < ordersPlayer.Length; i++)
				{
					//order cua minh tren thiet bi

					int temOrder = (ordersPlayer[i] - myOrder + 4) % 4;
					objPlayers[temOrder].CreatePlayer(idPlayers[i], ordersPlayer[i], played[i]);
					//Set host
					if (host == ordersPlayer[i])
					{
						objPlayers[temOrder].IsHost = true;
					}
					else objPlayers[temOrder].IsHost = false;
					//get thong tin nguoi khac
					QuaviNixControlLibs.getInstance().GetUserInformation(idPlayers[i], GetInforUserCallback, this);
				}
				Host();
			}
			// LoadGame must run before Init, because Init touches the static imgLimbs images that
			// LoadGameObject looks up.
			LoadGame();
			Init();
			objChattingController.SetOrderPlayerToChat(myOrder);
			if (start)
			{
				objAudience.StartAudience();
				BtnReady.SetActive(false);
				//xin thong tin tu may chu
				SendMessageSFS.SendGetStateAllPlayer();
			}
			SoundManager.instance.PlaySingle(audioJoinRoom,0);
		}
		else
		{
			Application.LoadLevel("OptionLogin");
		}
	}
	/// <summary>
	/// Rebuilds seats from a room-info reply using the same seat mapping and host rule as Start.
	/// Host must already be set before this call.
	/// </summary>
	public void GetInforRoom(string[] _namePlayers, int[] _orderPlayers, bool[] _statePlayers)
	{
		for (int i = 0; i < _orderPlayers.Length; i++)
		{
			//order cua minh tren thiet bi

			int _order = (_orderPlayers[i] - myOrder + 4) % 4;
			objPlayers[_order].CreatePlayer(_namePlayers[i], _orderPlayers[i], _statePlayers[i]);
			//Set host
			if (host == _orderPlayers[i])
			{
				objPlayers[_order].IsHost = true;
			}
			else objPlayers[_order].IsHost = false;
			//get thong tin nguoi khac
			QuaviNixControlLibs.getInstance().GetUserInformation(_namePlayers[i], GetInforUserCallback, this);
		}
	}

	public void GetInforPlayer(string idPlayer)
	{
		QuaviNixControlLibs.getInstance().GetUserInformation(idPlayer, GetInforUserCallback, this);
	}
	/// <summary>
	/// Finds the active seat whose IdPlayer equals the returned externalid and shows its name,
	/// money and avatar. Replies for seats that are no longer active are ignored.
	/// </summary>
	public void GetInforUserCallback(bool success, JSON json)
	{
		if (success)
		{
			string _id = json.ToString("externalid");
			string _name = json.ToString("name");
			long _money = long.Parse(json.ToString("money"));
			int _avatar = int.Parse(json.ToString("avatar"));
			//Load thong tin tu server
			//tim player  tren mang nguoi choi
			for (int i = 0; i < objPlayers.Count; i++)
			{
				if (objPlayers[i].IsActive &&objPlayers[i].IdPlayer.Equals(_id))
				{
					// Only seat 0 updates moneyUser, which ClickReady checks against the stake.
					if (i == 0)
					{
						//player de nhat
						txtMoney.text = Utility.ConvertMoneyFormat(_money);
						moneyUser = _money;
					}
					objPlayers[i].ShowInfor(_name, _money,_avatar);					
					break;
				}
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Drains SmartFox's event queue each frame, so extension responses and other events are
		// handled on Unity's main thread.
		if (sfConnectObj != null)
			sfConnectObj.ProcessEvents();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
		}
	}
	/// <summary>
	/// Shrinks the timer bar along x to timeThink / maxTime once every 0.1 s. Example: with maxTime
	/// = 300, the bar is at half width after about 15 s. When the loop ends, whether it ran out or
	/// timeThink was set to 0, the bar is restored to full width.
	/// </summary>
	IEnumerator TimeDown()
	{
		while (timeThink > 0)
		{
			objTimeDown.rectTransform.localScale = new Vector3((float)timeThink/maxTime, 1, 1);
			yield return new WaitForSeconds(0.1f);
			timeThink--;
		}
		objTimeDown.rectTransform.localScale = new Vector3(1, 1, 1);
	}
	void ClearTime()
	{
		timeThink = 0;
	}
	/// <summary>
	/// Resets the table after a round. It stops the timer, destroys the 13 local card objects if
	/// this client was dealt in, resets every seat, and re-fetches player info so money shown after
	/// payouts is current. Init then clears isStartGame.
	/// </summary>
	void StartGame()
	{
		//Clear Audience
		objAudience.isStart = false;
		//Clear time
		timeThink = 0;
		//Destroy card
		if (isStartGame)
		{
			for (int i = 0; i < arrCard.Length; i++)
			{
				// The card is moved off-screen first, so it disappears at once even though Destroy
				// only takes effect at the end of the frame.
				arrCard[i].gameObject.transform.position = new Vector3(-7, 0, 0);
				Destroy(arrCard[i].gameObject);
			}
		}

		for (int i = 0; i < objPlayers.Count; i++)
		{
			objPlayers[i].StateStartGame();
			if (objPlayers[i].IsActive)
			{
				QuaviNixControlLibs.getInstance().GetUserInformation(objPlayers[i].IdPlayer, GetInforUserCallback, this);
			}
		}
		Init();
		SoundManager.instance.PlaySingle(audioNewGame, 0);
	}
	/// <summary>
	/// The host sees the start sprite (index 4) on the ready button and the settings button.
	/// Everyone else sees the ready sprite (index 0) without settings.
	/// </summary>
	void Host()
	{
		if (host == myOrder)
		{
			BtnReady.GetComponent<Image>().sprite = imgButton[4];
			BtnSetting.SetActive(true);
		}
		else
		{
			BtnReady.GetComponent<Image>().sprite = imgButton[0];
			BtnSetting.SetActive(false);
		}
	}
	#endregion

	protected override void OnExtensionResponse(BaseEvent evt)
	{
		// Every extension response is handed, together with this instance, to a new
		// MauBinhSFSResponse, which dispatches on the cmd string.
		string cmd = evt.Params["cmd"] as string;
		ISFSObject sfso = evt.Params["params"] as SFSObject;
		MauBinhSFSResponse objResponse = new MauBinhSFSResponse ();
		objResponse.ExcuteCMD (sfso, cmd, this);
	}

	void CreatePlayer()
	{
		for(int i = 0;i<objPlayers.Count; i++)
		{
			objPlayers[i] = new MauBinhPlayer();
		}
	}

	/// <summary>
	/// Puts the buttons back into the between-rounds state and hides the three limb-type labels.
	/// </summary>
	void Init()
	{
		
		isStartGame = false;
		isFinish = false;

		BtnReady.SetActive(true);
		BtnSettled.SetActive(false);

		Host();

		// This only matters once DealCard shows the button; DealCard switches it to sprite 2
		// itself.
		BtnSettled.GetComponent<Image>().sprite = imgButton[4];
		imgLimbs1.gameObject.SetActive(false);
		imgLimbs2.gameObject.SetActive(false);
		imgLimbs3.gameObject.SetActive(false);
	}
	/// <summary>
	/// Loads sprites and finds the scene labels. Must run before anything reads arrImage,
	/// imgTypeLimbs, imgTypeMauBinh or imgLimbs1-3.
	/// </summary>
	void LoadGame()
	{
		LoadDeck();
		LoadGameObject();
		LoadImageTypeLimbs();
		loadImageTypeMauBinh();
	}
	void LoadGameObject()
	{
		
		imgLimbs1 = GameObject.Find("imgLimbs1").GetComponent<Image>();
		imgLimbs2 = GameObject.Find("imgLimbs2").GetComponent<Image>();
		imgLimbs3 = GameObject.Find("imgLimbs3").GetComponent<Image>();
	}
	void LoadImageTypeLimbs()
	{
		imgTypeLimbs = new List<Sprite>();
		// The order of these loads fixes the list index. ShowTypeLimbs casts
		// RulesMauBinh.TypeLimbs to int to pick an entry, and treats the last entry as the
		// invalid-hand label.
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/Traight_Flush", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/Four_Kind", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/Full_House", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/Flush", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/Traight", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/Three_Kind", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/Two_Pair", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/One_Pair", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/High_Card", typeof(Sprite)) as Sprite);
		imgTypeLimbs.Add(Resources.Load("GamePlay/MauBinh/BinhError", typeof(Sprite)) as Sprite);
	}
	void loadImageTypeMauBinh()
	{
		imgTypeMauBinh = new List<Sprite>();
		// Indexed by casting RulesMauBinh.TypeMauBinh to int in ShowTypeLimbs.
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/ThirteenSuite", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/FourThreeOfKind", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/ThirteenStraight", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/SameColor", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/FivePairsOneThree_kind", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/SixPairs", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/Three_Straght", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/Three_Flush", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/OneRed", typeof(Sprite)) as Sprite);
		imgTypeMauBinh.Add(Resources.Load("GamePlay/MauBinh/OneBlack", typeof(Sprite)) as Sprite);
	}
	void LoadDeck()
	{
		// Holds 53 sprites named Deck/0 to Deck/52. OpenCard and ClickBtnAI read entry card id +
		// 1.
		arrImage = new Sprite[53];
		for (int i = 0; i < 53; i++)
		{
			arrImage[i] = Resources.Load("Deck/" + i, typeof(Sprite)) as Sprite;
		}
	}

	/// <summary>
	/// Refreshes the three limb labels from the current local arrangement. A special whole-hand
	/// type puts its sprite on all three labels and highlights them. Otherwise each limb is
	/// classified and the order of limbs is checked.
	/// </summary>
	public static void ShowTypeLimbs()
	{
		RulesMauBinh.TypeMauBinh typeMaubinh = RulesMauBinh.CheckMauBinh(arrCard);
		if (typeMaubinh == RulesMauBinh.TypeMauBinh.NO_MAU_BINH)
		{
			RulesMauBinh.TypeLimbs type1, type2, type3;
			CardMauBinh[] pairOne = new CardMauBinh[5];
			for (int i = 0; i < 5; i++)
			{
				pairOne[i] = arrCard[i];
			}
			// The first limb is copied straight from indices 0-4. The other two come from
			// RulesMauBinh.LimbsCard, and the third is rated with CheckLimbs3.
			CardMauBinh[] pairTwo = RulesMauBinh.LimbsCard(arrCard, 2);
			CardMauBinh[] pairThree = RulesMauBinh.LimbsCard(arrCard, 3);

			type1 = RulesMauBinh.CheckLimbsCard(pairOne);
			type2 = RulesMauBinh.CheckLimbsCard(pairTwo);
			type3 = RulesMauBinh.CheckLimbs3(pairThree);

			imgLimbs1.sprite = imgTypeLimbs[(int)type1];
			imgLimbs2.sprite = imgTypeLimbs[(int)type2];
			imgLimbs3.sprite = imgTypeLimbs[(int)type3];
			// Limb 1 must compare as 1 or 0 against limb 2, and limb 2 the same against limb 3. If
			// either check fails, all three labels show the last sprite in imgTypeLimbs.
			if (RulesMauBinh.CompareLimbs(pairOne, pairTwo) == 1 || RulesMauBinh.CompareLimbs(pairOne, pairTwo) == 0)
			{
				if (RulesMauBinh.CompareLimbs(pairTwo, pairThree) == 1 || RulesMauBinh.CompareLimbs(pairTwo, pairThree) == 0)
				{
					// Only four-of-a-kind or straight-flush limbs get the highlight effect.
					if (type1 == RulesMauBinh.TypeLimbs.FOUR_KIND || type1 == RulesMauBinh.TypeLimbs.STRAIGHT_FLUSH)
					{
						NoticeManager.instance.ShowEffect(Utility.TypeEffectNoti.HIGH_LIGHT,
							imgLimbs1.transform.position, imgLimbs1.gameObject, false, 4);
					}
					if (type2 == RulesMauBinh.TypeLimbs.FOUR_KIND || type2 == RulesMauBinh.TypeLimbs.STRAIGHT_FLUSH)
					{
						NoticeManager.instance.ShowEffect(Utility.TypeEffectNoti.HIGH_LIGHT,
							imgLimbs2.transform.position, imgLimbs2.gameObject, false, 4);
					}
					if (type3 == RulesMauBinh.TypeLimbs.FOUR_KIND || type3 == RulesMauBinh.TypeLimbs.STRAIGHT_FLUSH)
					{
						NoticeManager.instance.ShowEffect(Utility.TypeEffectNoti.HIGH_LIGHT,
							imgLimbs3.transform.position, imgLimbs3.gameObject, false, 4);
					}
				}
				else
				{
					imgLimbs1.sprite = imgTypeLimbs[imgTypeLimbs.Count - 1];
					imgLimbs2.sprite = imgTypeLimbs[imgTypeLimbs.Count - 1];
					imgLimbs3.sprite = imgTypeLimbs[imgTypeLimbs.Count - 1];
				}
			}
			else
			{
				imgLimbs1.sprite = imgTypeLimbs[imgTypeLimbs.Count - 1];
				imgLimbs2.sprite = imgTypeLimbs[imgTypeLimbs.Count - 1];
				imgLimbs3.sprite = imgTypeLimbs[imgTypeLimbs.Count - 1];
			}
		}
		else
		{
			imgLimbs1.sprite = imgTypeMauBinh[(int)typeMaubinh];
			NoticeManager.instance.ShowEffect(Utility.TypeEffectNoti.HIGH_LIGHT,
				imgLimbs1.transform.position, imgLimbs1.gameObject, false, 4);
			imgLimbs2.sprite = imgTypeMauBinh[(int)typeMaubinh];
			NoticeManager.instance.ShowEffect(Utility.TypeEffectNoti.HIGH_LIGHT,
				imgLimbs2.transform.position, imgLimbs2.gameObject, false, 4);
			imgLimbs3.sprite = imgTypeMauBinh[(int)typeMaubinh];
			NoticeManager.instance.ShowEffect(Utility.TypeEffectNoti.HIGH_LIGHT,
				imgLimbs3.transform.position, imgLimbs3.gameObject, false, 4);
		}
	}
	/// <summary>
	/// Shows an image chat on the sender's seat. The sender's own chat box closes. During a round,
	/// the hand cards and limb labels are re-enabled.
	/// </summary>
	public void Chat(int content, int type, int order)
	{
		if (order == myOrder)
		{
			boxChat.SetActive(false);
		}
		if (isStartGame)
		{
			for (int i = 0; i < arrCard.Length; i++)
			{
				arrCard[i].gameObject.SetActive(true);
			}
			imgLimbs1.gameObject.SetActive(true);
			imgLimbs2.gameObject.SetActive(true);
			imgLimbs3.gameObject.SetActive(true);
		}
		//Vị trí của mình trên thiết bị
		int orderSelect = (order - myOrder + 4) % 4;
		//Cập nhật giao diện
		if (type == (int)(Utility.TypeChat.Image))
		{
			objPlayers[orderSelect].ChatImage(content);
		}
		if (type == (int)(Utility.TypeChat.ImageSimple))
		{
			objPlayers[orderSelect].ChatImageSimple(content);
		}
	}
	/// <summary>
	/// Text chat version of the method above, with the same box handling, card re-enabling and seat
	/// mapping.
	/// </summary>
	public void Chat(string content, int order)
	{
		if (order == myOrder)
		{
			boxChat.SetActive(false);
		}		
		if (isStartGame)
		{
			for (int i = 0; i < arrCard.Length; i++)
			{
				arrCard[i].gameObject.SetActive(true);
			}
			imgLimbs1.gameObject.SetActive(true);
			imgLimbs2.gameObject.SetActive(true);
			imgLimbs3.gameObject.SetActive(true);
		}
		//Vị trí của mình trên thiết bị
		int orderSelect = (order - myOrder + 4) % 4;
		//Cập nhật giao diện
		objPlayers[orderSelect].ChatText(content);
	}
	public void AlertBuzz()
	{
		effectBuzz.SetActive(true);
	}
	/// <summary>
	/// Applies settings the host has changed. Non-hosts see a notice, one combined notice if both
	/// values changed, and their button goes back to the ready sprite. The host sees a
	/// confirmation. Every active seat's ready flag is then cleared, so all players must ready
	/// again under the new stake.
	/// </summary>
	public void SettingRoom(long _money, int[] _indexLock, bool isAt)
	{
		if(!objPlayers[0].IsHost)
		{
			if(moneyRoom != _money && isChiAt!=isAt)
			{
				ShowNotify("Chủ phòng cài đặt lại phòng");
			}
			else
			{
				if (moneyRoom != _money)
				{
					ShowNotify("Chủ phòng thay đổi tiền cược " + _money);
				}
				if (isChiAt != isAt)
				{
					if (isAt)
					{
						ShowNotify("Chủ phòng bật chi Át");
					}
					else
					{
						ShowNotify("Chủ phòng tắt chi Át");
					}
				}
			}
			BtnReady.GetComponent<Image>().sprite = imgButton[0];
		}

		if (objPlayers[0].IsHost)
		{
			ShowNotify("Bạn đã cài đặt thành công");
		}
		moneyRoom = _money;
		txtMoneyRoom.text = Utility.ConvertMoneyFormat(moneyRoom);
		isChiAt = isAt;
		LockPlayer(_indexLock);
		for (int i = 0; i < objPlayers.Count; i++)
		{
			if (objPlayers[i].IsActive)
			{
				objPlayers[i].IsReady = false;
			}
		}
		if(isChiAt)
		{
			txtChiAt.gameObject.SetActive(true);
		}
		else
		{
			txtChiAt.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Spawns a notify prefab at (0, -3, 0) under the canvas and shows white text.
	/// </summary>
	void ShowNotify(string strNotify)
	{
		//Thông báo lỗi
		GameObject objTemNotice = Instantiate(objNotify) as GameObject;
		objTemNotice.transform.position = new Vector3(0, -3, 0);
		objTemNotice.transform.parent = canvas.transform;
		objTemNotice.GetComponent<TextNotify>().ShowNotify(strNotify, Color.white, new Vector3(0, 4, 0), 0.9f);
	}
	/// <summary>
	/// Code 1 shows the not-enough-money notice and puts the ready sprite back. Other codes do
	/// nothing.
	/// </summary>
	public void Erro(int typeErro)
	{
		switch (typeErro)
		{
			case 1:
				//Chua sẵn sàng
				//Thông báo lỗi
				GameObject objTemNotice = Instantiate(objNotify) as GameObject;
				objTemNotice.transform.position = new Vector3(0, -3, 0);
				objTemNotice.transform.parent = canvas.transform;
				objTemNotice.GetComponent<TextNotify>().ShowNotify("Bạn không đủ tiền chơi bàn chơi này", Color.white, new Vector3(0, 4, 0), 0.9f);
				BtnReady.GetComponent<Image>().sprite = imgButton[0];
				break;
			case 2:
				break;
		}
	}
	/// <summary>
	/// Cài đặt đặt phòng
	/// </summary>
	/// <param name="_money"></param>
	/// <param name="_typeRoom"></param>
	/// <param name="_indexRoom"></param>
	/// <param name="_indexLock"></param>
	public void SettingRoom(long _money, int _typeRoom, int _indexRoom, int[] _indexLock)
	{
		moneyRoom = _money;		
		txtMoneyRoom.text = Utility.ConvertMoneyFormat(moneyRoom);
		if (_typeRoom == 0)
		{
			txtTypeRoom.text = "Bình dân";
		}
		else if (_typeRoom == 1)
		{
			txtTypeRoom.text = "Đại gia";
		}
		else txtTypeRoom.text = "VIP";
		txtIndexRoom.text = "Bàn: " + (_indexRoom + 1); 
		LockPlayer(_indexLock);
	}
	/// <summary>
	/// Clears all locks and then locks each listed server order, after mapping it to a local seat.
	/// A null array leaves every seat unlocked.
	/// </summary>
	public void LockPlayer(int[] lockOrder)
	{
		//Mở Tất cả
		UnlockAll();
		if(lockOrder!=null)
		{
			for (int i = 0; i < lockOrder.Length; i++)
			{
				int index = (lockOrder[i] - myOrder + 4) % 4;
				objPlayers[index].IsLock = true;
			}
		}
	}
	/// <summary>
	/// Starts at seat 1, so the local seat's lock flag is never cleared here.
	/// </summary>
	void UnlockAll()
	{
		for (int i = 1; i < objPlayers.Count; i++)
		{
			objPlayers[i].IsLock = false;
		}
	}
	/// <summary>
	/// Fills the seat for a newcomer and fetches their info. A player who joins while this client
	/// is in a round is marked as a spectator.
	/// </summary>
	public void PlayerJoinRoom(string _name, int _orderPlayer)
	{
		int index = (_orderPlayer - myOrder + 4) % 4;
		objPlayers[index].CreatePlayer(_name, _orderPlayer, false);
		//get thong tin nguoi choi
		QuaviNixControlLibs.getInstance().GetUserInformation(_name, GetInforUserCallback, this);
		if(isStartGame)
		{
			objPlayers[index].IsSpectator = true;
		}
		else
		{
			objPlayers[index].IsSpectator = false;
		}
		SoundManager.instance.PlaySingle(audioJoinRoom, 0);		
	}
	/// <summary>
	/// Applies ready flags from the server. For the local player's entry, a non-host's button shows
	/// cancel-ready (1) when ready and ready (0) otherwise. The host keeps the start sprite.
	/// </summary>
	public void StatePlayer(int[] _order, bool[] _state)
	{
		for (int i = 0; i < _order.Length; i++)
		{
			int index = ( _order[i] + 4 - myOrder) % 4;
			objPlayers[index].IsReady = _state[i];
			if(_order[i] ==myOrder)
			{
				if(!objPlayers[0].IsHost)
				{
					if (_state[i])
					{
						BtnReady.GetComponent<Image>().sprite = imgButton[1];
					}
					else BtnReady.GetComponent<Image>().sprite = imgButton[0];
				}
				else
				{
					BtnReady.GetComponent<Image>().sprite = imgButton[4];
				}
			}
		}
	}
	public void SetTime(int time)
	{
		timeThink = time;
	}
	public void SetAudioCountDown()
	{
		SoundManager.instance.PlaySingle(audioCountDown, 0);
	}
	/// <summary>
	/// Server start of a round: hides all action buttons, starts the countdown of time ticks (0.1 s
	/// each), and deals in parallel through DealCard.
	/// </summary>
	public void StartGame(int[] card, int[] orders, int time)	{
		//Ẩn cái nút bắt đầu game
		BtnSetting.SetActive(false);
		BtnReady.SetActive(false);
		BtnSettled.SetActive(false);
		maxTime = time;
		timeThink = maxTime;
		StartCoroutine(TimeDown());
		//Start deal card
		StartCoroutine(DealCard(card, orders));
	}

	/// <summary>
	/// Sets each listed player's settled flag; the arrays are parallel.
	/// </summary>
	public void Finish(int[] order, bool[] isFinishs)
	{
		for (int i = 0; i < order.Length; i++)
		{
			int index = (order[i] + 4 - myOrder) % 4;
			objPlayers[index].IsFinish = (isFinishs[i]);
		}
	}

	/// <summary>
	/// _cards holds 13 card ids per player in the same order as _orders. Player i uses _cards[13*i]
	/// to _cards[13*i+12], so i = 2 reads indices 26 to 38.
	/// </summary>
	public void EndGame(int[] _orders, int[] _cards)
	{
		//Hien thị bàn tay la game
		//Ẩn nút xếp xong nhì.
		BtnSettled.SetActive(false);
		
		for (int i = 0; i < _orders.Length; i++)
		{
			int index = (_orders[i] + 4 - myOrder) % 4;		
			CardMauBinh[] objPlayerCards = new CardMauBinh[13];
			for (int j = 0; j < 13; j++)
			{
				objPlayerCards[j] = new CardMauBinh();
				objPlayerCards[j].IdCard = _cards[13 * i + j];
			}		
			objPlayers[index].PlayerCards = objPlayerCards;
		}

		//Kiem tra card mau binh
		bool isMauBinh = false;
		// If any hand is a special whole-hand type, the limb-by-limb reveal is skipped and totals
		// are shown at once.
		for (int i = 0; i < _orders.Length; i++)
		{
			int index = (_orders[i] - myOrder + 4) % 4;
			if (RulesMauBinh.CheckMauBinh(objPlayers[index].PlayerCards) != RulesMauBinh.TypeMauBinh.NO_MAU_BINH)
			{
				isMauBinh = true;
				break;
			}
		}
		// Only a client that was dealt in has arrCard objects to pull into the compact layout.
		if (isStartGame)
		{
			ZoomIn();
		}
		if (isMauBinh)
		{
			StartCoroutine(ShowCardMauBinh(_orders));
		}
		else
		{
			StartCoroutine(ShowCard(_orders));
		}
		// Setting the countdown to 0 ends TimeDown on its next tick.
		timeThink = 0;
	}

	/// <summary>
	/// Shows final totals straight away and waits 10 s before resetting the table.
	/// </summary>
	IEnumerator ShowCardMauBinh(int[] _orders)
	{
		ShowAll(_orders);
		yield return new WaitForSeconds(10);
		StartGame();
	}
	/// <summary>
	/// Frees the leaving seat and moves the host mark to the server's new host. Between rounds, a
	/// client that just became host gets the host buttons. During a round, one player or fewer
	/// remaining ends it through StartGame().
	/// </summary>
	public void PlayerDisconnect(int orderPlayer, int host, int _numPlayer)
	{
		int index = (orderPlayer - myOrder + 4) % 4;
		objPlayers[index].IsActive = false;
		//set host mau vang
		objPlayers[index].IsHost = false;
		int indexHost = (host - myOrder + 4) % 4;
		objPlayers[(host - myOrder + 4) % 4].IsHost = false;
		objPlayers[indexHost].IsHost = true;
		this.host = host;
		//Set state playGame
		objPlayers[index].IsPlayGame = false;
		if (!isStartGame)
		{
			if (host == myOrder)
			{
				Host();
			}
		}
		if (isStartGame)
		{
			if(_numPlayer<=1)
			{
				StartGame();
			}
		}
	}

	/// <summary>
	/// Marks the listed orders as playing with their settled flags, and the spectator orders as
	/// spectators. Used after joining a round that is already running.
	/// </summary>
	public void StatePlayer(int[] orders, bool[] statePlayer, int[] Spectator)
	{
		//Player
		for (int i = 0; i < orders.Length; i++)
		{
			int index = (orders[i] - myOrder + 4) % 4;
			objPlayers[index].IsPlayGame = true;
			objPlayers[index].IsFinish = statePlayer[i];
		}
		//spectator
		for (int i = 0; i < Spectator.Length; i++)
		{
			int index = (Spectator[i] - myOrder + 4) % 4;
			objPlayers[index].IsSpectator = true;
		}
	}
	/// <summary>
	/// Reveals limbs from the third down to the first, 4 s apart. Each pass lights only that limb's
	/// cards in the local hand and dims the rest. It then shows totals, waits 9 s and resets.
	/// </summary>
	IEnumerator ShowCard(int[] _order)
	{
		int limbs = 3;
		while (limbs > 0)
		{
			if (isStartGame)
			{
				if (limbs == 3)
				{
					for (int i = 0; i < 13; i++)
					{
						if (i >=10)
						{
							arrCard[i].gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
						}
						else
						{
							arrCard[i].gameObject.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
						}
					}
				}
				else
				{
					for (int i = 0; i < 13; i++)
					{
						// limbs = 2 lights indices 5-9 and limbs = 1 lights indices 0-4. The third
						// limb (10-12) is handled separately above because it has only three
						// cards.
						if (i>=5*(limbs-1) && i< 5*limbs)
						{
							arrCard[i].gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
						}
						else
						{
							arrCard[i].gameObject.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
						}
					}
				}
			}			
			//Hien thi choi sung
			for (int i = 0; i < _order.Length; i++)
			{
				// Nets this player's points on the current limb against every other player.
				int win = 0;//So chi thang
				int index = (_order[i] + 4 - myOrder) % 4;//Vi tri player;
				CardMauBinh[] cardPlayer = RulesMauBinh.LimbsCard(objPlayers[index].PlayerCards, limbs);
				for (int j = 0; j < _order.Length; j++)
				{
					if (j != i)
					{
						//Neu ban la binh thuong
						if (!RulesMauBinh.CheckErr(objPlayers[index].PlayerCards))
						{
							int tempIndex = (_order[j] + 4 - myOrder) % 4;
							CardMauBinh[] temCard = RulesMauBinh.LimbsCard(objPlayers[tempIndex].PlayerCards, limbs);
							if (RulesMauBinh.CheckErr(objPlayers[tempIndex].PlayerCards))
							{
								win += RulesMauBinh.CheckLimbsCardSpecial(cardPlayer, limbs);
							}
							else
							{
								if (RulesMauBinh.CompareLimbs(cardPlayer, temCard) == 1)
								{
									win += RulesMauBinh.CheckLimbsCardSpecial(cardPlayer, limbs);
								}
								else if (RulesMauBinh.CompareLimbs(cardPlayer, temCard) == 2)
								{
									win -= RulesMauBinh.CheckLimbsCardSpecial(temCard, limbs);
								}
							}
						}
						else
						{
							//Mang binh luc
							int tempIndex = (_order[j] + 4 - myOrder) % 4;
							if (!RulesMauBinh.CheckErr(objPlayers[tempIndex].PlayerCards))
							{
								CardMauBinh[] temCard = RulesMauBinh.LimbsCard(objPlayers[tempIndex].PlayerCards, limbs);
								win -= RulesMauBinh.CheckLimbsCardSpecial(temCard, limbs);
							}
						}
					}
				}
				objPlayers[index].ShowCard(win, limbs);
			}
			yield return new WaitForSeconds(4);
			limbs--;
		}
		ShowAll(_order);
		yield return new WaitForSeconds(9);
		StartGame();
	}
	/// <summary>
	/// Sums CompairPlayerCard of each player against every other player, adds the chi At result,
	/// and passes both to the seat's CheckAll. It then restores full brightness to the local cards.
	/// </summary>
	void ShowAll(int[] _order)
	{
		for (int i = 0; i < _order.Length; i++)
		{
			int index = (_order[i] + 4 - myOrder) % 4;//Vi tri player;
			int win = 0;//So chi thang
			for (int j = 0; j < _order.Length; j++)
			{
				if (j != i)
				{
					int index2 = (_order[j] + 4 - myOrder) % 4;//Vi tri player;
					win += RulesMauBinh.CompairPlayerCard(objPlayers[index].PlayerCards, objPlayers[index2].PlayerCards);
				}
			}
			objPlayers[index].CheckAll(win,ResurltChiAt(index,_order),isChiAt);
		}
		if(isStartGame)
		{
			for (int j = 0; j < 13; j++)
			{
				arrCard[j].gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			}
		}
	}
	/// <summary>
	/// Returns true only at a four-player table where isCheckWinAll holds for this seat against all
	/// three other seats. With fewer players it returns false.
	/// </summary>
	bool CheckWinAllPlayer(int index, int[] orders)
	{
		if(orders.Length==4)
		{
			for (int i = 0; i < orders.Length;i++)
			{
				int _order = (orders[i] - myOrder + 4) % 4;
				if (index != _order)
				{
					if (!RulesMauBinh.isCheckWinAll(objPlayers[index].PlayerCards, objPlayers[_order].PlayerCards))
					{
						return false;
					}
				}
			}
		}
		else return false;
		return true;
	}

	#region UIButton
	/// <summary>
	/// During a round, asks for confirmation by scaling the exit box up from zero. Otherwise it
	/// leaves at once.
	/// </summary>
	public void ShowBoxExit()
	{
		if (isStartGame)
		{
			objBoxExit.transform.position = new Vector3();
			objBoxExit.transform.localScale = new Vector3();
			iTween.ScaleTo(objBoxExit, new Vector3(1, 1, 1), 1);
		}
		else
		{
			ClickBtnOk_BoxExit();

		}
	}
	public void ClickBtnCancel_BoxExit()
	{
		if (isStartGame)
		{
			for (int i = 0; i < arrCard.Length; i++)
			{
				imgLimbs1.gameObject.SetActive(true);
				imgLimbs2.gameObject.SetActive(true);
				imgLimbs3.gameObject.SetActive(true);
				arrCard[i].gameObject.SetActive(true);
			}
		}
		iTween.ScaleTo(objBoxExit, new Vector3(),1);
	}
	/// <summary>
	/// Listeners are removed before the scene loads, so events arriving after the leave request no
	/// longer reach this object.
	/// </summary>
	public void ClickBtnOk_BoxExit()
	{
		//Thoat phong
		SendMessageSFS.SendLeaveRoom();
		RemoveListenerSFS();
		LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
		
	}

	/// <summary>
	/// Mở box chat
	/// </summary>
	/// <param name="box"></param>
	public void OnClickOpenChat(GameObject box)
	{
		if (box.activeSelf)
		{
			box.SetActive(false);
		}
		else box.SetActive(true);
	}

	/// <summary>
	/// Kiêm tra sẵn sàng game
	/// </summary>
	public void ClickReady()
	{
		//Kiem tra tien
		if (moneyUser >= moneyRoom * 6)
		{
			if(isChiAt)
			{
				if(moneyUser >= moneyRoom*10)
				{
					SendMessageSFS.SendReady(myOrder, !objPlayers[0].IsReady);
				}
				else ShowNotify("Bạn không đủ tiền chơi bàn chơi này");
			}
			else
			{
				SendMessageSFS.SendReady(myOrder, !objPlayers[0].IsReady);
			}
		}
		else ShowNotify("Bạn không đủ tiền chơi bàn chơi này");
	}
	/// <summary>
	/// Toggles the settled state and sends the current arrangement. Settling a hand that
	/// RulesMauBinh.CheckErr flags opens the confirmation box instead. isFinish then stays true
	/// until one of that box's buttons either sends the hand or sets it back to false. Un-settling
	/// spreads the cards out again and sends false.
	/// </summary>
	public void ClickSettled()
	{
		isFinish = !isFinish;
		int[] temCard = new int[arrCard.Length];
		for (int i = 0; i < arrCard.Length; i++)
		{
			temCard[i] = arrCard[i].IdCard;
		}
		if(isFinish)
		{
			//Kiem tra xem co lung card cac chi khong
			if(!RulesMauBinh.CheckErr(arrCard))
			{
				ZoomIn();
				SendMessageSFS.SendFinish(temCard, isFinish, myOrder);
				BtnSettled.GetComponent<Image>().sprite = imgButton[3];
			}
			else
			{
				for (int i = 0; i < arrCard.Length; i++)
				{
					imgLimbs1.gameObject.SetActive(false);
					imgLimbs2.gameObject.SetActive(false);
					imgLimbs3.gameObject.SetActive(false);
				}
				//Show box thong bao binh lung
				objBoxBinhLung.transform.position = new Vector3();
				objBoxBinhLung.transform.localScale = new Vector3();
				iTween.ScaleTo(objBoxBinhLung, new Vector3(1, 1, 1), 1);
			}
		}
		else
		{
			ZoomOut();
			SendMessageSFS.SendFinish(temCard, isFinish, myOrder);
			BtnSettled.GetComponent<Image>().sprite = imgButton[2];
		}
	}
	/// <summary>
	/// Confirms sending an arrangement flagged by CheckErr: sends the current card ids, shows the
	/// un-settle sprite and compacts the hand.
	/// </summary>
	public void ClickBtnOk_BoxBinhLung()
	{
		if (isStartGame)
		{
			for (int i = 0; i < arrCard.Length; i++)
			{
				imgLimbs1.gameObject.SetActive(true);
				imgLimbs2.gameObject.SetActive(true);
				imgLimbs3.gameObject.SetActive(true);
				arrCard[i].gameObject.SetActive(true);
			}
		}
		//Xep xong
		iTween.ScaleTo(objBoxBinhLung, new Vector3(), 1);
		int[] temCard = new int[arrCard.Length];
		for (int i = 0; i < arrCard.Length; i++)
		{
			temCard[i] = arrCard[i].IdCard;			
		}
		SendMessageSFS.SendFinish(temCard, isFinish, myOrder);
		BtnSettled.GetComponent<Image>().sprite = imgButton[3];
		ZoomIn();
		isFinish = true;
	}
	/// <summary>
	/// Keeps arranging; nothing is sent, and the next ClickSettled tries to settle again.
	/// </summary>
	public void ClickBtnCancel_BoxBinhLung()
	{

		if (isStartGame)
		{
			for (int i = 0; i < arrCard.Length; i++)
			{
				imgLimbs1.gameObject.SetActive(true);
				imgLimbs2.gameObject.SetActive(true);
				imgLimbs3.gameObject.SetActive(true);
				arrCard[i].gameObject.SetActive(true);
			}
		}
		//Khong xep xong
		iTween.ScaleTo(objBoxBinhLung, new Vector3(), 1);
		isFinish = false;
	}
	/// <summary>
	/// Only the host can kick, and only between rounds. The target is the active seat whose player
	/// id matches the profile currently shown.
	/// </summary>
	public void ClickBtnKickPlayer()
	{
		if(!isStartGame)
		{
			//Kiem tra quyen kicker
			if (objPlayers[0].IsHost)
			{
				//Kiem tra nguoi dang chon
				for (int i = 0; i < objPlayers.Count; i++)
				{
					if (objPlayers[i] != null)
					{
						if (objPlayers[i].IsActive)
						{
							if (objPlayers[i].IdPlayer.Equals(idShowInforPlayer))
							{
								//Gửi thông tin kicker
								SendMessageSFS.SendKickPlayer((myOrder + i) % 4);
							}
						}
					}
				}
			}
		}

	}
	public void ClickBtn_AddFriend()
	{
		prefabInviteJoinRoom.OnClickAddFriend(idShowInforPlayer);
	}
	public void ClickBtn_RemoveFriend()
	{
		prefabInviteJoinRoom.DeleteFriend(idShowInforPlayer);
	}
	/// <summary>
	/// Lays out the profile buttons. For the host, add-friend mirrors the kick button across x = 0.
	/// Otherwise both friend buttons are centred at x = 0.
	/// </summary>
	public void ClickBtnAvartar()
	{
		if(objPlayers[0].IsHost)
		{
			btnKick.SetActive(true);
			//Update lại pos btnAddFriend
			btnAddFriend.transform.position = new Vector3(-btnKick.transform.position.x, btnKick.transform.position.y, btnKick.transform.position.z);
		}
		else
		{
			btnKick.SetActive(false);
			//Update lại pos btnAddFriend
			btnAddFriend.transform.position = new Vector3(0, btnAddFriend.transform.position.y, btnAddFriend.transform.position.z);
			btnRemoveFriend.transform.position = new Vector3(0, btnAddFriend.transform.position.y, btnAddFriend.transform.position.z);

		}
	}
	public void ClickBtnShop()
	{
	}
	public void ClickSetting()
	{
	}
	public void ClickBuzz()
	{
		SendMessageSFS.SendBuzz();
	}
	#endregion

	#region Tools game
	/// <summary>
	/// Deals 13 rounds, one card to each player per round, 0.05 s apart, so four players take about
	/// 2.6 s. The seat matching Utility.OrderGame.Tier0 gets real cards stored in arrCard. Other
	/// seats get temporary cards that fly to posPlayer and are destroyed after dealing.
	/// </summary>
	IEnumerator DealCard(int[] _card, int[] _orders)
	{
		// Set first, so StartGame(), EndGame and the chat methods treat this client as holding a
		// hand from now on.
		isStartGame = true;
		SoundManager.instance.PlaySingle(AudioDealCard, 0);
		List<GameObject> cardPlayer = new List<GameObject>();
		for (int i = 0; i < 13; i++)
		{
			for (int j = 0; j < _orders.Length; j++)
			{
				int index = (_orders[j] + 4 - myOrder) % 4;
				if (index == (int)(Utility.OrderGame.Tier0))
				{
					try
					{
						if (arrCard[i] != null)
							if (arrCard[i].gameObject != null)
								Destroy(arrCard[i].gameObject);
					}
					catch
					{
						Debug.Log("con co dau ma xoa");
					}
					arrCard[i] = Instantiate(objCard);
					arrCard[i].transform.parent = objCardUser.transform;
					arrCard[i].CreateCard(_card[i], i);
					Vector2 posCard = new Vector2();
					// Rows hold five cards 1.5 apart and rows are 2 apart. Row 2 holds only
					// indices 10-12 and starts at -1.5 to be centred. Example: i = 7 gives (0,
					// -0.5) and i = 11 gives (0, 1.5).
					if ((i / 5) != 2)
					{
						posCard = new Vector2(-3 + ((i % 5) * 1.5f), -2.5f + ((i / 5) * 2));
					}
					else
					{
						posCard = new Vector2(-1.5f + ((i % 5) * 1.5f), -2.5f + ((i / 5) * 2));
					}
					arrCard[i].PosCard = posCard;

					arrCard[i].name = "" + i;
					arrCard[i].transform.position = posPackCard;
					//Quay sau
					iTween.MoveTo(arrCard[i].gameObject, posPlayer[index], 1);
					iTween.RotateTo(arrCard[i].gameObject, new Vector3(), 1);
				}
				else
				{
					CardMauBinh tempobjCard = Instantiate(objCard);
					tempobjCard.transform.parent = objCardUser.transform;
					tempobjCard.transform.position = posPackCard;
					cardPlayer.Add(tempobjCard.gameObject);
					//Quay truoc
					iTween.MoveTo(cardPlayer[cardPlayer.Count - 1], posPlayer[index], 1);
					iTween.RotateTo(cardPlayer[cardPlayer.Count - 1], new Vector3(), 1);
				}
				yield return new WaitForSeconds(0.05f);
			}
		}
		//xoa card
		for (int i = 0; i < cardPlayer.Count; i++)
		{
			Destroy(cardPlayer[i]);
		}

		//set Lai
		for (int i = 0; i < objPlayers.Count; i++)
		{
			objPlayers[i].IsFinish = false;
			if (objPlayers[i].IsActive)
			{
				objPlayers[i].IsPlayGame = true;
			}
		}
		// Labels are computed before the faces are shown, then the hand is briefly compacted and
		// spread again before the settle button appears.
		ShowTypeLimbs();
		OpenCard(_card);
		yield return new WaitForSeconds(1.5f);
		ZoomIn();
		yield return new WaitForSeconds(1f);
		ZoomOut();
		//set Lai
		for (int i = 0; i < objPlayers.Count; i++)
		{
			objPlayers[i].IsFinish = false;
			if (objPlayers[i].IsActive)
			{
				objPlayers[i].IsPlayGame = true;
			}
		}
		BtnReady.SetActive(false);
		BtnSettled.SetActive(true);
		BtnSettled.GetComponent<Image>().sprite = imgButton[2];
	}
	void OpenCard(int[] _card)
	{
		for (int i = 0; i < _card.Length; i++)
		{
			// Card ids are offset by one into arrImage, so id c shows sprite Deck/(c+1).
			arrCard[i].GetComponentInChildren<Image>().sprite = arrImage[_card[i] + 1];
		}
	}
	/// <summary>
	/// Moves the hand into a smaller grid, 0.95 wide and 1.35 tall per step, scaled to 0.8, and
	/// stacks the limb labels beside it. Example: i = 7 moves to (0, -1.65).
	/// </summary>
	void ZoomIn()
	{
		isMoveCard = false;
		for (int i = 0; i < arrCard.Length; i++)
		{
			Vector2 posCard = new Vector2();
			if ((i / 5) != 2)
			{
				posCard = new Vector2(-1.9f + ((i % 5) * (0.95f)), -3f + ((i / 5) * (1.35f)));
			}
			else
			{
				posCard = new Vector2(-0.95f + ((i % 5) * (0.95f)), -3f + ((i / 5) * (1.35f)));
			}
			//set don card
			if (arrCard[i].gameObject != null)
			{
				iTween.MoveTo(arrCard[i].gameObject, posCard, 0.5f);
				iTween.ScaleTo(arrCard[i].gameObject, new Vector3(0.8f, 0.8f, 0.8f), .5f);
			}
		}
		iTween.MoveTo(imgLimbs1.gameObject, new Vector2(0,-3.3f), 0.5f);
		iTween.MoveTo(imgLimbs2.gameObject, new Vector2(0,-1.95f), 0.5f);
		iTween.MoveTo(imgLimbs3.gameObject, new Vector2(0,-0.6f), 0.5f);
		iTween.ScaleTo(imgLimbs1.gameObject, new Vector3(0.8f , 0.8f , 0.8f ), 0.5f);
		iTween.ScaleTo(imgLimbs2.gameObject, new Vector3(0.8f , 0.8f , 0.8f ), 0.5f);
		iTween.ScaleTo(imgLimbs3.gameObject, new Vector3(0.8f , 0.8f , 0.8f ), 0.5f);
	}
	/// <summary>
	/// Returns each card to the PosCard set in DealCard at scale 1.3. Each limb label goes half a
	/// unit below the middle card of its row (indices 2, 7 and 11), so card 7 at (0, -0.5) puts
	/// label 2 at (0, -1).
	/// </summary>
	void ZoomOut()
	{
		isMoveCard = true;
		imgLimbs1.gameObject.SetActive(true);
		imgLimbs2.gameObject.SetActive(true);
		imgLimbs3.gameObject.SetActive(true);
		iTween.MoveTo(imgLimbs1.gameObject, arrCard[2].PosCard - new Vector2(0,.5f), 0.5f);
		iTween.MoveTo(imgLimbs2.gameObject, arrCard[7].PosCard - new Vector2(0,.5f), 0.5f);
		iTween.MoveTo(imgLimbs3.gameObject, arrCard[11].PosCard - new Vector2(0,.5f), 0.5f);

		iTween.ScaleTo(imgLimbs1.gameObject, new Vector3(1.3f , 1.3f , 1.3f ), 0.5f);
		iTween.ScaleTo(imgLimbs2.gameObject, new Vector3(1.3f , 1.3f , 1.3f ), 0.5f);
		iTween.ScaleTo(imgLimbs3.gameObject, new Vector3(1.3f , 1.3f , 1.3f ), 0.5f);

		for (int i = 0; i < arrCard.Length; i++)
		{
			iTween.MoveTo(arrCard[i].gameObject, arrCard[i].PosCard, 0.5f);
			iTween.ScaleTo(arrCard[i].gameObject, new Vector3(1.3f , 1.3f , 1.3f ), 0.5f);
		}
	}

	/// <summary>
	/// Host-only hint when start cannot proceed. It says no opponent when only one seat is active,
	/// and says the opponents are not ready otherwise.
	/// </summary>
	public void ShowTextStartGame() 
	{
		if (objPlayers[0].IsHost)
		{
			//Thông báo lỗi
			GameObject objTemNotice = Instantiate(objNotify) as GameObject;
			objTemNotice.transform.position = new Vector3(0, -3, 0);
			objTemNotice.transform.parent = canvas.transform;
			int numPlayer = 0;
			for (int i = 0; i < objPlayers.Count; i++)
			{
				if (objPlayers[i].IsActive)
				{
					numPlayer++;
				}
			}
			if (numPlayer > 1)
			{
				objTemNotice.GetComponent<TextNotify>().ShowNotify("đối thủ chưa sẵn sàng", Color.white, new Vector3(0, 4, 0), 0.9f);
			}
			else
			{
				objTemNotice.GetComponent<TextNotify>().ShowNotify("Chưa có đối thủ", Color.white, new Vector3(0, 4, 0), 0.9f);
			}
		}
	}
	/// <summary>
	/// With chi At on, sums this seat's NumAt minus each other player's NumAt. Example: 2 against 0
	/// and 1 gives 3. With chi At off it returns 0.
	/// </summary>
	public int ResurltChiAt(int index, int[] _orders)
	{
		int win = 0;
		if(isChiAt)
		{
			int numAtIndex = RulesMauBinh.NumAt(objPlayers[index].PlayerCards);
			for (int j = 0; j < _orders.Length; j++)
			{
				int index2 = (_orders[j] - myOrder + 4) % 4;
				if (index2 != index)
				{
					int temNumAt = RulesMauBinh.NumAt(objPlayers[index2].PlayerCards);
					win += (numAtIndex - temNumAt);
				}
			}
		}
		return win;
	}
	#endregion
	#region test
	/// <summary>
	/// Replaces the local hand's ids with the AI arrangement, in place, and refreshes each face
	/// with the same +1 sprite offset as OpenCard.
	/// </summary>
	public void ClickBtnAI()
	{
		CardMauBinh[] arrCardAI = AIMauBinh.ComputerPlayerGame(arrCard);
		for (int i = 0; i < arrCardAI.Length; i++)
		{
			arrCard[i].IdCard = arrCardAI[i].IdCard;
			arrCard[i].GetComponentInChildren<Image>().sprite = arrImage[arrCard[i].IdCard + 1];
		}
	}
	#endregion
}
