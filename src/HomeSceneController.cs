/*
 * Drives the home screen. On wake it shows the last-played game icon, then either shows the
 * first-login panel or fetches the home event list. It then walks that list one event at a time
 * through the ShowEvent coroutine, using iEventCurrent as a cursor that the panel close handlers
 * read and advance. Start restores the sound, music and vibrate toggles from PlayerPrefs and
 * requests the friend list. Click handlers open the settings and other boxes, switch sub-scenes
 * through the parent AllSceneController, send money to another player over SmartFox, and start the
 * spinner and three-card events after a server date check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityEngine.UI;

public class HomeSceneController : MonoBehaviour
{
    public Image imgLastGame;
    public InputField inputMoney;
    public InputField inputName;
    public EventDayOfWeek eventDayOfWeek;
    public EventSpinner eventSpinner;
    public EventCaoBai eventThreeCard;
    public GameObject objFirstLogin;
    public GameObject objEventQuaviNix;
    public Image imgEvenQuaviNix;
    public GameObject objEventQuaviNixCTV;
    public Image imgEvenQuaviNixCTV;
    public AudioClip audioClick;
    public Text textMoneyUser;
    public Text textUserName;
    public Text textMailUnread;
    public Image imgAvatarUser;
    /// <summary>
    /// Indexed 0 for sound, 1 for music and 2 for vibrate by Start and OnClickItemInSettingBox, so
    /// it needs at least three entries.
    /// </summary>
    public Toggle[] listToggleSetting;
    /// <summary>
    /// Open or closed state of the two boxes is kept in these flags rather than read from the
    /// objects, so each click alternates between opening and closing.
    /// </summary>
    private bool isShowBoxSeting;
    private bool isShowBoxOther;
    /// <summary>
    /// Amount parsed from inputMoney by OnFinishEditMoney and reset to 0 after each submit. Both
    /// send handlers require it to be a multiple of 1000.
    /// </summary>
    private long moneySend;
    private List<EventsModel> eventOnHomes;
    /// <summary>
    /// Cursor into eventOnHomes. A value of -1 means nothing has been shown yet. ShowEvent
    /// increments it before each lookup, so the close handlers read the event currently on screen.
    /// </summary>
    private int iEventCurrent;
    private void Awake()
    {
        SetViewLastGame();

         // A new player sees the first-login panel first. The event list is fetched only from
         // OnClickOkFirstLogin, so events don't stack on top of that panel.
         if (Global.isNewPlayer)
        {
            Debug.Log("isNewPlayer");
            objFirstLogin.SetActive(true);
        }
        else
        {
            GetListEventOnHome();
        }
    }

    private void GetListEventOnHome()
    {
        QuaviNixControlLibs.getInstance().GetListEventOnHome(GetListEventOnHomeCallBack, this);
    }

    public void GetListEventOnHomeCallBack(bool success, JSON[] listEventsJsonArray)
    {
        // Clears the shared event list and resets the cursor to -1, so the first ShowEvent call
        // lands on index 0.
        QuaviNixControlLibs.getInstance().setEvents(new List<EventsModel>());
        eventOnHomes = new List<EventsModel>();
        iEventCurrent = -1;
        Debug.Log("listEventsJsonArray.Length" + listEventsJsonArray.Length);
        if (listEventsJsonArray.Length > 0)
        {
            for (int i = 0; i < listEventsJsonArray.Length; i++)
            {
                Debug.Log(listEventsJsonArray[i].serialized);
                EventsModel newEvent = new EventsModel();

                newEvent.EventId = listEventsJsonArray[i].ToInt("id");
                newEvent.EventBanner = listEventsJsonArray[i].ToString("image");


                newEvent.EventType = listEventsJsonArray[i].ToInt("gametype");
                newEvent.DateOfWeek = listEventsJsonArray[i].ToInt("dateofweek");
                // Only type 3 reads a gamekey from the JSON. ShowEvent routes type 1 by its banner
                // and every other type by GameKey.
                if (newEvent.EventType == 3)
                {
                    newEvent.GameKey = listEventsJsonArray[i].ToString("gamekey");
                }
                // The money string goes through Utility.ConvertStringToLong before long.Parse, so
                // the result must be numeric text or parsing throws.
                newEvent.MoneyEvent = long.Parse(Utility.ConvertStringToLong(listEventsJsonArray[i].ToString("money")));
                eventOnHomes.Add(newEvent);
            }
            // An empty list starts no coroutine, so no event appears.
            StartCoroutine(ShowEvent(0));
        }
    }

    /// <summary>
    /// Shows the next event after waiting time seconds. An event that can't be shown restarts this
    /// coroutine with no delay, which moves on to the following one. That covers a failed banner
    /// download, a day outside 1 to 5, an unknown key, and CTV for a player who isn't new. Once the
    /// cursor passes the end, the chain stops. OnClickCloseEventQuavinix and
    /// OnClickCloseEventQuavinixCTV resume the chain with a one-second wait.
    /// </summary>
    public IEnumerator ShowEvent(int time)
    {
        yield return new WaitForSeconds(time);
        // Refreshes the header on every step, including the last call that runs past the end of
        // the list.
        GetInforUser();
        iEventCurrent++;
        if (iEventCurrent < eventOnHomes.Count)
        {
            // Type 1 events are plain banners: the image at EventBanner is downloaded and shown in
            // objEventQuaviNix.
            if (eventOnHomes[iEventCurrent].EventType == 1)
            {
                WWW www = new WWW(eventOnHomes[iEventCurrent].EventBanner);
                yield return www;
                if (www.error == null)
                {
                    Texture2D mainImage = www.texture;
                    // The rect covers the whole texture, e.g. 0,0 to 640x320 for a 640x320 image,
                    // and the pivot (0.5, 0.5) centres the sprite.
                    Sprite anhgoc = Sprite.Create(mainImage, new Rect(0, 0, mainImage.width, mainImage.height), new Vector2(0.5f, 0.5f));
                    imgEvenQuaviNix.GetComponent<Image>().sprite = anhgoc;

                    objEventQuaviNix.SetActive(true);
                }
                else
                {//not valid emage
                    StartCoroutine(ShowEvent(0));
                }
            }
            else
            {
                switch (eventOnHomes[iEventCurrent].GameKey)
                {
                    case "TANGQUAMOINGAY":
                        eventDayOfWeek.eventId = eventOnHomes[iEventCurrent].EventId;
                        eventDayOfWeek.eventType = eventOnHomes[iEventCurrent].EventType;
                        eventDayOfWeek.gameKey = eventOnHomes[iEventCurrent].GameKey;

                        // Only DateOfWeek values 1 through 5 open the panel. A value of 0, 6 or
                        // anything else skips to the next event.
                        if (eventOnHomes[iEventCurrent].DateOfWeek > 0 && eventOnHomes[iEventCurrent].DateOfWeek < 6)
                        {
                            eventDayOfWeek.gameObject.SetActive(true);
                            eventDayOfWeek.Show(eventOnHomes[iEventCurrent].DateOfWeek, eventOnHomes[iEventCurrent].MoneyEvent);
                        }
                        else
                        {
                            StartCoroutine(ShowEvent(0));
                        }
                        break;
                    case "VONGQUAY":
                        eventSpinner.eventId = eventOnHomes[iEventCurrent].EventId;
                        eventSpinner.eventType = eventOnHomes[iEventCurrent].EventType;
                        eventSpinner.gameKey = eventOnHomes[iEventCurrent].GameKey;
                        eventSpinner.gameObject.SetActive(true);
                        break;
                    case "CAOBAI":
                        eventThreeCard.eventId = eventOnHomes[iEventCurrent].EventId;
                        eventThreeCard.eventType = eventOnHomes[iEventCurrent].EventType;
                        eventThreeCard.gameKey = eventOnHomes[iEventCurrent].GameKey;
                        eventThreeCard.gameObject.SetActive(true);
                        break;
                    case "CTV":
					// The CTV banner appears only while Global.isNewPlayer is true. The flag is
					// cleared as soon as the banner shows, so it appears at most once until
					// LoginOptionController sets the flag again on a registration.
					if (Global.isNewPlayer) {
						WWW www = new WWW (eventOnHomes [iEventCurrent].EventBanner);
						yield return www;
						if (www.error == null) {
							Texture2D mainImage = www.texture;
							Sprite anhgoc = Sprite.Create (mainImage, new Rect (0, 0, mainImage.width, mainImage.height), new Vector2 (0.5f, 0.5f));
							imgEvenQuaviNixCTV.GetComponent<Image> ().sprite = anhgoc;

							objEventQuaviNixCTV.gameObject.SetActive (true);
							Global.isNewPlayer = false;
						
						} else {//not valid emage
							StartCoroutine (ShowEvent (0));
						}
					} else {
						StartCoroutine (ShowEvent (0));
					}
                        break;
                    default:
                        StartCoroutine(ShowEvent(0));
                        break;
                }
            }
        }
    }

    void Start() {
        Debug.Log("Scenes.CURRENTSCENEHomeOptionScene");
        Scenes.CURRENTSCENE = "HomeOptionScene";
        isShowBoxSeting = false;
        isShowBoxOther = false;
        // If any one of the three keys is missing, all three are rewritten as 1.
        if (!PlayerPrefs.HasKey("Sound") || !PlayerPrefs.HasKey("Music") || !PlayerPrefs.HasKey("Vibrate"))
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Vibrate", 1);
        }
        // Each call presets the toggle to the opposite of the stored value, then flips it through
        // OnClickItemInSettingBox, which also writes the value back. E.g. Sound = 1 sets isOn
        // false; the flip makes it true, stores 1 and shows highlightedSprite.
        GetSettingEachOption(PlayerPrefs.GetInt("Sound"), listToggleSetting[0], 0);
        GetSettingEachOption(PlayerPrefs.GetInt("Music"), listToggleSetting[1], 1);
        GetSettingEachOption(PlayerPrefs.GetInt("Vibrate"), listToggleSetting[2], 2);
        GetListFriendUser();
    }

    public void OnClickSelectGame(int gameKind)
    {
        GameConfig.GameKind = gameKind;
        // Stored so SetViewLastGame and OnClickSelectLastGame pick this game next time.
        PlayerPrefs.SetInt("LastGame", gameKind);
        Scenes.CURRENTSCENE = "ConnectRoom";
        LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
    }
    /// <summary>
    /// Hiện box cài đặt
    /// </summary>
    /// <param name="boxSetting"></param>
    public void OnClickSettingButton(GameObject boxSetting)
    {
        if (!isShowBoxSeting)
        {
            SoundManager.instance.PlaySingle(audioClick);
            isShowBoxSeting = true;
            // The fade coroutine runs on this component, and the child at index 0 is shown or
            // hidden along with the box.
            StartCoroutine(new EffectSimple().EffectIncreaseAlpha(boxSetting.GetComponent<Image>()));
            boxSetting.transform.GetChild(0).gameObject.SetActive(true);
            // Moves the box to (4.4, 0.83) over one second. Closing moves it back to y 9.4 over
            // the same time.
            iTween.MoveTo(boxSetting, new Vector3(4.4f, 0.83f, 0), 1f);
        }
        else
        {
            isShowBoxSeting = false;
            StartCoroutine(new EffectSimple().EffectReduceAlpha(boxSetting.GetComponent<Image>()));
            iTween.MoveTo(boxSetting, new Vector3(4.4f, 9.4f, 0), 1f);
            boxSetting.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Click chọn mục trong box cài đặt
    /// </summary>
    /// <param name="type"></param>
    public void OnClickItemInSettingBox(int type)
    {
        switch (type)
        {
            case 0:
                ChangeImageToggle(listToggleSetting[type], "Sound");
                break;
            case 1:
                ChangeImageToggle(listToggleSetting[type], "Music");
                break;
            case 2:
                ChangeImageToggle(listToggleSetting[type], "Vibrate");
                break;
            case 3:
                Application.OpenURL("http://studio.example/");
                break;
            case 4:
                OnClickRateAndComment();
                break;
            case 5:
                // Disconnects SmartFox only if a connection object exists. LoginFB is then set to
                // 0, so CheckRememberLogin in LoginOptionController, which requires 1, won't sign
                // back in automatically.
                if (SmartFoxConnection.Connection != null)
                {
                    SmartFoxConnection.Connection.Disconnect();
                }
                PlayerPrefs.SetInt("LoginFB", 0);
                LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("OptionLogin"));
                break;
            case 6:
                SendMailSupport();
                break;
        }
    }
    /// <summary>
    /// Click mở box khác
    /// </summary>
    /// <param name="boxOther"></param>
    public void OnClickOtherBox(GameObject boxOther)
    {
        if (!isShowBoxOther)
        {
            SoundManager.instance.PlaySingle(audioClick);
            isShowBoxOther = true;
            boxOther.transform.GetChild(0).gameObject.SetActive(true);
            // Opening plays the TweenPosition forward and closing plays it in reverse. The child
            // at index 0 is toggled with it.
            boxOther.GetComponent<TweenPosition>().PlayForward();
        }
        else
        {
            isShowBoxOther = false;
            boxOther.GetComponent<TweenPosition>().PlayReverse();
            boxOther.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Click chọn mục trong box khác
    /// </summary>
    /// <param name="type"></param>
    public void OnClickItemInBoxOther(int type)
    {
        switch (type)
        {
            case 0:
                gameObject.transform.parent.GetComponent<AllSceneController>().ChangeScene(5, true);
                break;
            case 2:
                Application.OpenURL("fb://page/1000000000000000");
                break;
        }
    }
    /// <summary>
    /// Click vào button bạn bè
    /// </summary>
    public void OnClickFriendButton()
    {
		gameObject.transform.parent.GetComponent<AllSceneController>().ChangeScene(1, true);
    }
    /// <summary>
    /// Click vào button mua hàng
    /// </summary>
    public void OnClickShoppingButton()
    {
        gameObject.transform.parent.GetComponent<AllSceneController>().isClickButton = true;
        gameObject.transform.parent.GetComponent<AllSceneController>().ChangeScene(6, true);
    }
    /// <summary>
    /// Click vào button cá nhân
    /// </summary>
    public void OnClickProfileButton()
    {
		gameObject.transform.parent.GetComponent<AllSceneController>().ChangeScene(4, true);
    }
    /// <summary>
    /// Click vào button sự kiện
    /// </summary>
    public void OnClickEventButton()
    {
        gameObject.transform.parent.GetComponent<AllSceneController>().ChangeScene(2, true);
    }
    /// <summary>
    /// Click chọn gửi xu
    /// </summary>
    /// <param name="objSendCoin"></param>
	public void OnClickSendCoinButton(GameObject objSendCoin)
    {
        SoundManager.instance.PlaySingle(audioClick);
        if (objSendCoin.activeSelf)
        {
            objSendCoin.SetActive(false);
        }
        else
        {
            objSendCoin.SetActive(true);
        }
    }

    private void SendMailSupport()
    {
        // The body uses <br/> line breaks and reads GameConfig.User.UserName, which is set at
        // login and again after each user refresh.
        string body = "Vui lòng điền thông tin theo mẫu dưới đây để chúng tôi có thể trợ giúp bạn 1 cách nhanh nhất: <br/>" +
                  " Số điện thoại : <br/> Tên hiển thị của bạn là gì: " + GameConfig.User.UserName +
                  " <br/> Diễn giải tình huống cần trợ giúp: <br/> <br/> Tên thiết bị ( model device ) : <br/> <br/> " +
                  "BPay cảm ơn sự hỗ trợ của bạn. Chúc bạn chơi game vui vẻ";
        UM_ShareUtility.SendMail("Hỗ Trợ QuaviNix", body, "support@studio.example");
    }
    /// <summary>
    /// Click đóng popup
    /// </summary>
    /// <param name="popup"></param>
    public void OnClickClosePopup(GameObject popup)
    {
        popup.SetActive(false);
    }
    /// <summary>
    /// Set hình ảnh game lần cuối chơi
    /// </summary>
    public void SetViewLastGame()
    {
        // LoginOptionController.Start stores 1 when LastGame is missing, so coming from login the
        // key is present.
        imgLastGame.sprite = Utility.GetIconGame(PlayerPrefs.GetInt("LastGame"));
    }
    /// <summary>
    /// Chọn chơi lần cuối
    /// </summary>
    public void OnClickSelectLastGame()
    {
        SoundManager.instance.PlaySingle(audioClick);
        GameConfig.GameKind = PlayerPrefs.GetInt("LastGame");
        Scenes.CURRENTSCENE = "ConnectRoom";
        LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
    }
	/// <summary>
	/// Lấy thông tin người chơi
	/// </summary>
    public void GetInforUser()
    {        
        // The reply goes to GetInforUserCallback. ShowEvent calls this on every step, so the
        // balance is re-read as events are handled.
        QuaviNixControlLibs.getInstance().GetUserInformation(Global.fbUserId, GetInforUserCallback, this);
    }
    /// <summary>
    /// Khi lấy thông tin người chơi thành công
    /// </summary>
    private void GetInforUserCallback(bool success, JSON json)
    {
        // On a failed request the header and GameConfig.User keep their previous values.
        if (success)
        {
            textUserName.text = json.ToString("name");
            // Money and avatar arrive as strings parsed with long.Parse and int.Parse, so a
            // missing or non-numeric value throws here.
            textMoneyUser.text = Utility.ConvertMoneyFormat(long.Parse(json.ToString("money")));
            textMailUnread.text = json.ToString("countemail");
            // The unread badge is the text's parent object, shown only for a count above 0.
            if (json.ToInt("countemail") >0)
            {
                textMailUnread.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                textMailUnread.transform.parent.gameObject.SetActive(false);
            }
            imgAvatarUser.sprite = Utility.GetAvatarGame(int.Parse(json.ToString("avatar")));
            // GameConfig.User is replaced with the server name and ctv value. The send-money
            // checks, SendMailSupport and SendAddMoney read it.
            GameConfig.User = new UserModel { IdUser = Global.fbUserId, UserName = json.ToString("name"), CtvId = json.ToString("ctv") };
        }
    }

    /// <summary>
    /// Hiện box nhập tên người nhận và số tiền
    /// </summary>
    /// <param name="boxSubmitMoney"></param>
    public void OnClickSendMoney(GameObject boxSubmitMoney)
    {
        SoundManager.instance.PlaySingle(audioClick);
        // This only chooses the confirmation message; OnClickSubmitSendMoney repeats both checks
        // before sending. Self-sending is detected by exact name match. E.g. moneySend 25,500
        // gives 25,500 % 1000 = 500, so the multiple-of-1000 message is shown.
        if (!inputName.text.Equals(GameConfig.User.UserName))
        {
            if (moneySend%1000==0)
            {
                boxSubmitMoney.transform.GetChild(1).GetComponent<Text>().text = "Bạn có chắc chắn muốn tặng " + inputMoney.text + " cho " + inputName.text + " không?";
            }
            else
            {
                boxSubmitMoney.transform.GetChild(1).GetComponent<Text>().text = "Số tiền tặng phải là bội số của 1000";
            }
            
        }
        else
        {
            boxSubmitMoney.transform.GetChild(1).GetComponent<Text>().text = "Bạn không thể tặng cho chính mình";
        }
        boxSubmitMoney.SetActive(true);
    }
    /// <summary>
    /// Xác nhận chuyển tiền
    /// </summary>
    /// <param name="boxSendMoney"></param>
    public void OnClickSubmitSendMoney(GameObject boxSendMoney)
    {
        SoundManager.instance.PlaySingle(audioClick);
        // Requests that pass the same two rules go to the SmartFox command SendMoneyToUser.
        // Failing ones show boxSendMoney instead.
        if (!inputName.text.Equals(GameConfig.User.UserName) && moneySend%1000==0)
        {
            SFSObject data = new SFSObject();
            data.PutUtfString("OrderPlayer", inputName.text);
            data.PutUtfString("UserName", GameConfig.User.UserName);
            data.PutLong("Money", moneySend);
            SmartFoxConnection.SendReadyMsg(data, "SendMoneyToUser");
        }
        else
        {
            boxSendMoney.SetActive(true);
        }
        // Both inputs and moneySend are cleared on either path, so a second submit needs fresh
        // input.
        inputName.text = string.Empty;
        inputMoney.text = string.Empty;
        moneySend = 0;
    }
    /// <summary>
    /// Sửa số tiền nhập vào
    /// </summary>
    public void OnFinishEditMoney()
    {
        // Parses the converted text into moneySend, then writes it back in money format. The field
        // shows formatted text while moneySend holds the number.
        moneySend = long.Parse(Utility.ConvertStringToLong(inputMoney.text));
        inputMoney.text = Utility.ConvertMoneyFormat(moneySend);
    }

    /// <summary>
    /// Flips the toggle and stores 1 for on or 0 for off under the given key. The graphic switches
    /// to highlightedSprite for on or pressedSprite for off.
    /// </summary>
    private void ChangeImageToggle(Toggle toggle, string type)
    {
        if (toggle.isOn)
        {
            toggle.isOn = false;
            PlayerPrefs.SetInt(type, 0);
            toggle.targetGraphic.GetComponent<Image>().sprite = toggle.spriteState.pressedSprite;
        }
        else
        {
            toggle.isOn = true;
            PlayerPrefs.SetInt(type, 1);
            toggle.targetGraphic.GetComponent<Image>().sprite = toggle.spriteState.highlightedSprite;
        }
    }
    /// <summary>
    /// Lấy thiết lập game
    /// </summary>
    /// <param name="collect"></param>
    /// <param name="toggle"></param>
    private void GetSettingEachOption(int collect, Toggle toggle, int type)
    {
        // Inverted here because OnClickItemInSettingBox flips it again. A stored 0 ends as off,
        // and any nonzero value ends as on and is rewritten as 1.
        if (collect == 0)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }
        OnClickItemInSettingBox(type);
    }

    public void GetListFriendUser()
    {
        QuaviNixControlLibs.getInstance().GetListFriends(Global.fbUserId, GetListFriendCallback, this);
    }

    private void GetListFriendCallback(bool success, JSON json)
    {
    }

    private void CheckEventEveryDay()
    {
        QuaviNixControlLibs.getInstance().PostCheckDate(Global.fbUserId, EventEveryDayCallback, this);
    }

    private void EventEveryDayCallback(bool success, JSON json)
    {
        if (success)
        {
            // dayofweek 1 to 5 opens the day panel with the reply's money, 6 opens the spinner and
            // 0 opens the three-card panel. Any other value shows nothing, and a failed call only
            // refreshes user info.
            if (json.ToInt("dayofweek")>0 && json.ToInt("dayofweek") < 6)
            {
                eventDayOfWeek.gameObject.SetActive(true);
                eventDayOfWeek.Show(json.ToInt("dayofweek"), long.Parse(json.ToString("money")));
            }else if (json.ToInt("dayofweek") == 6)
            {
                eventSpinner.gameObject.SetActive(true);
            }
            if (json.ToInt("dayofweek") ==0)
            {
                eventThreeCard.gameObject.SetActive(true);
            }
        }
        else
        {
            GetInforUser();//get user information
        }
    }

    public void PlayEvent(EventsModel model)
    {
        // Opens an event by GameKey without copying its id or type onto the panel. CTV goes to the
        // shop instead of showing a banner, and unknown keys do nothing.
        switch (model.GameKey)
        {
            case "VONGQUAY":
                eventSpinner.gameObject.SetActive(true);
                break;
            case "CAOBAI":
                eventThreeCard.gameObject.SetActive(true);
                break;
            case "CTV":
                Debug.Log("PlayEvent");
                OnClickEventCTV();
                break;
            default:
			    break;
        }
    }

    public void OnClickPlayQuavinixEvent()
    {
        QuaviNixControlLibs.getInstance().PostCheckDate(Global.fbUserId, QuavinixCallback, this);
    }

    private void QuavinixCallback(bool success, JSON json)
    {
        if (success)
        {
            // The spinner starts only when the server reports dayofweek 6; any other successful
            // reply does nothing. A failed call flashes the spinner's last child for one second.
            if (json.ToInt("dayofweek") == 6)
            {
                eventSpinner.StartGame(eventSpinner.RandomNumber());
            }
        }
        else
        {
            StartCoroutine(ShowCircleFail());

        }
    }

    public void StartThreeCard()
    {
        QuaviNixControlLibs.getInstance().PostCheckDate(Global.fbUserId, ThreeCardCallback, this);
    }

    private void ThreeCardCallback(bool success, JSON json)
    {
        if (success)
        {
            // The cards are dealt only when the server reports dayofweek 0. A failed call flashes
            // the panel's last child for one second.
            if (json.ToInt("dayofweek") == 0)
            {
                eventThreeCard.ShowEventThreeCard(RandomListCard());
            }
        }
        else
        {
            StartCoroutine(ShowThreeCardFail());
        }
    }

    /// <summary>
    /// Draws three distinct numbers from 1 to 52 without replacement: each pick removes its number,
    /// so the pool shrinks 52, 51, 50. Unity's integer Random.Range excludes the upper bound, so
    /// the index always stays inside the list.
    /// </summary>
    private List<int> RandomListCard()
    {
        List<int> listCard = new List<int>();
        List<int> listCardForRandom = new List<int>();
        for (int i = 0; i < 52; i++)
        {
            listCardForRandom.Add(i + 1);
        }

        for (int i = 0; i < 3; i++)
        {
            int random = Random.Range(0, listCardForRandom.Count);
            listCard.Add(listCardForRandom[random]);
            listCardForRandom.RemoveAt(random);
        }
        return listCard;
    }
    private IEnumerator ShowCircleFail()
    {
        // Shows the spinner's last child, waits one second, then hides it again.
        eventSpinner.transform.GetChild(eventSpinner.transform.childCount - 1).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        eventSpinner.transform.GetChild(eventSpinner.transform.childCount - 1).gameObject.SetActive(false);
    }
    private IEnumerator ShowThreeCardFail()
    {
        eventThreeCard.transform.GetChild(eventThreeCard.transform.childCount - 1).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        eventThreeCard.transform.GetChild(eventThreeCard.transform.childCount - 1).gameObject.SetActive(false);
    }

    public void OnClickOkFirstLogin()
    {
        SoundManager.instance.PlaySingle(audioClick);
        // Closes the first-login panel and animates the balance up by 500000. Only then does it
        // fetch the home events that Awake held back.
        objFirstLogin.SetActive(false);
        EffectSimple effectSimple = new EffectSimple();
        effectSimple.EffectChangeValueMoney(true, textMoneyUser, 500000, this);
        GetListEventOnHome();
    }

    public void OnClickCloseEventQuavinix()
    {
        SoundManager.instance.PlaySingle(audioClick);
        objEventQuaviNix.SetActive(false);
        //Add tiền
        SendAddMoney(eventOnHomes[iEventCurrent].EventId, eventOnHomes[iEventCurrent].EventType);
        EffectSimple effectSimple = new EffectSimple();
        effectSimple.EffectChangeValueMoney(true, textMoneyUser, eventOnHomes[iEventCurrent].MoneyEvent, this);
        StartCoroutine(ShowEvent(1));
    }

    public void OnClickCloseEventQuavinixCTV()
    {
        SoundManager.instance.PlaySingle(audioClick);
        objEventQuaviNixCTV.SetActive(false);
        // Clears isNewPlayer, which was already cleared when the banner appeared, and moves to the
        // next event after one second.
        Global.isNewPlayer = false;
        StartCoroutine(ShowEvent(1));
    }

    private void SendAddMoney(int eventId, int eventType)
    {
        SFSObject data = new SFSObject();
        data.PutUtfString("IdUser", GameConfig.User.IdUser);
        data.PutInt("EventID", eventId);
        data.PutInt("EventType", eventType);
        data.PutUtfString("UserName", GameConfig.User.UserName);
        SmartFoxConnection.SendReadyMsg(data, "EventInGame");
    }

    public void OnClickEventCTV()
    {
        // Sets the static ShopingSceneController.shopShow to 1, then switches to the shop the same
        // way the shop button does.
        ShopingSceneController.shopShow = 1;
        OnClickShoppingButton();
    }

    private void OnClickRateAndComment()
    {
        // Opens Global.NOTIFY_URL, which LoginOptionController fills from the version reply.
        Application.OpenURL(Global.NOTIFY_URL);
    }

    public void MakeCallHotLine()
    {
		Application.OpenURL("tel://0900000000");
    }
}
