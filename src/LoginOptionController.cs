/*
 * Runs the login screen. Startup first checks that a fixed web address is reachable, then fetches
 * the version and server settings, and restores a remembered login only when the server version is
 * 2 or lower. Players sign in by device id through OnPlayNow or register a name. GetInfoUser then
 * saves the login to PlayerPrefs and, on a good reply, builds the SmartFox user data, connects and
 * loads the home scene. The failure paths set isNewVersion, which changes what the fail box's
 * close button does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

public class LoginOptionController : MonoBehaviour
{
    public Text txtDeviceID;
    public Text textVersionGame;
    public GameObject boxFail;
    public GameObject boxRegiter;
    public GameObject btnLoginWithGameCenter;
    public GameObject btnLoginWithGooglePlus;
    public GameObject prefabSFSResponse;
    public AudioClip audioClick;
    private bool isNewVersion;
    private bool isConnect;
    private string linkDownGameIOS;
    private string linkDownGameAndroid;
    private int noRemember;
    /// <summary>
    /// LoginFB value that marks a saved login. The logout in HomeSceneController writes 0 instead.
    /// </summary>
    private int isRemember = 1;

    private void Awake()
    {
        isNewVersion = false;
        Global.isOpenQuavinix = true;
        // Resets the shared globals, so isNewPlayer turns true only after a registration in this
        // session.
        Global.isNewPlayer = false;
        Global.moneyFirstLogin = 0;
    }

    void Start()
    {
        ViewVersionGame();
        StartCoroutine(checkInternetConnection());
        Scenes.CURRENTSCENE = "OptionLogin";
        if (!PlayerPrefs.HasKey("LastGame"))
        {
            // On first run game 1 is stored as the last played, so the home screen has an icon to
            // show.
            PlayerPrefs.SetInt("LastGame", 1);
        }
        Utility.LoadIconGame();
        Utility.LoadAvatarGame();
    }

    void Update()
    {
        // Escape toggles prefabSFSResponse. OnClickCancleQuit toggles it back, and OnClickQuitGame
        // exits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitGame();
        }
    }

    /// <summary>
    /// Đóng box đăng ký
    /// </summary>
    /// <param name="box"></param>
	public void OnClickCloseBoxRegiter(GameObject box)
    {
        // Once isNewVersion has been set by an update notice or a failure, this button opens
        // linkDownGameAndroid instead of showing registration.
        if (!isNewVersion)
        {
            SoundManager.instance.PlaySingle(audioClick);
            box.SetActive(false);
            boxRegiter.SetActive(true);
        }
        else
        {
            Application.OpenURL(linkDownGameAndroid);
        }
    }

    public void OnPlayNow()
    {
        Debug.Log(SystemInfo.deviceUniqueIdentifier);
        // The device id serves as the account key sent to the server and saved as ExternalID.
        Global.fbUserId = SystemInfo.deviceUniqueIdentifier;
        txtDeviceID.text = Global.fbUserId;
        QuaviNixControlLibs.getInstance().GetUserInformation(Global.fbUserId, PlayNowCallBack, this);
    }

    private void PlayNowCallBack(bool success, JSON json)
    {
        // Only a successful reply whose externalid matches this device counts as an existing
        // account. Anything else opens registration.
        if (success && json.ToString("externalid").Equals(Global.fbUserId))
        {
            GetInfoUser();
        }
        else
        {
            boxRegiter.SetActive(true);
        }
    }
    /// <summary>
    /// Đăng ký tài khoản
    /// </summary>
    /// <param name="inputFieldName"></param>
    public void OnClickRegiter(InputField inputFieldName)
    {
        int check;
        // Accepts a name with no spaces, not empty, not starting with a digit and at least 4
        // characters long. The empty check comes before Substring(0, 1), so && stops before an
        // empty string is indexed. E.g. "4abc" fails because "4" parses as an int, and "abc" fails
        // on length.
        if (!inputFieldName.text.Contains(" ") && !inputFieldName.text.Equals(string.Empty) && !int.TryParse(inputFieldName.text.Substring(0, 1), out check) && inputFieldName.text.Length >= 4)
        {
            Global.fbUserName = inputFieldName.text;
            QuaviNixControlLibs.getInstance().PostNewPlayer(Global.fbUserId, inputFieldName.text, RegiterPlayerCallback);
        }
        else
        {
            boxFail.transform.GetChild(1).GetComponent<Text>().text = "Tên bao gồm 4 đến 16 chữ và số, bắt đầu bằng chữ, \n vui lòng nhập lại.";
            boxFail.SetActive(true);
        }
    }
    /// <summary>
    /// Khi đăng ký tài khoản thành công
    /// </summary>
    /// <param name="success"></param>
    /// <param name="json"></param>
    private void RegiterPlayerCallback(bool success, JSON json)
    {
        Debug.Log(json.serialized);
        if (success)
        {
            // Setting isNewPlayer here makes HomeSceneController show the first-login panel and,
            // later, the CTV banner.
            Global.isNewPlayer = true;
            GetInfoUser();
        }
        else
        {
            boxFail.transform.GetChild(1).GetComponent<Text>().text = "Tên đã có người sử dụng, vui lòng chọn tên khác.";
            boxFail.SetActive(true);
        }
    }
    /// <summary>
    /// Lấy thông tin user
    /// </summary>
    public void GetInfoUser()
    {
        QuaviNixControlLibs.getInstance().GetUserInformation(Global.fbUserId, GetInforUserCallback, this);
        // LoginFB and ExternalID are saved as soon as the request is sent, before its reply. A
        // later launch therefore retries this id even if this attempt fails.
        PlayerPrefs.SetInt("LoginFB", isRemember);
        PlayerPrefs.SetString("ExternalID", Global.fbUserId);
    }
    /// <summary>
    /// Lấy thông tin user thành công
    /// </summary>
    /// <param name="success"></param>
    /// <param name="json"></param>
    private void GetInforUserCallback(bool success, JSON json)
    {
        if (success)
        {
            Debug.Log("Success");
            Utility.DataUser = new SFSObject();
            SFSObject dataUser = new SFSObject();
            dataUser.PutBool("IsGetUsersOnline", false);
            dataUser.PutBool("GetAllUsersOnline", false);
            dataUser.PutUtfString("IdUser", Global.fbUserId);
            dataUser.PutUtfString("UserName", json.ToString("name"));
            dataUser.PutInt("IdAvatar", int.Parse(json.ToString("avatar")));
            dataUser.PutBool("IsCreate", Global.isNewPlayer);
            // Utility.DataUser and GameConfig.User are filled before SmartFox connects. IsCreate
            // carries whether this session registered the player.
            Utility.DataUser = dataUser;
            GameConfig.User = new UserModel { IdUser = Global.fbUserId, UserName = json.ToString("name"), CtvId = json.ToString("ctv") };
            SmartFoxConnection.Connect();

            //init
            string name = SystemInfo.deviceUniqueIdentifier;
            QuaviNixControlLibs.getInstance().PutInit(Global.fbUserId, name, PutInitCallback);

            LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("HomeOptionScene"));
        }
        else
        {
            Debug.Log("Fail");
        }
    }
    /// <summary>
    /// Put init thành công
    /// </summary>
    /// <param name="success"></param>
    /// <param name="json"></param>
    private void PutInitCallback(bool success, JSON json)
    {
    }
    /// <summary>
    /// Kiểm tra đăng nhập
    /// </summary>
    private void CheckRememberLogin()
    {
        // Auto-login needs LoginFB to equal 1 and reuses the saved ExternalID.
        if (PlayerPrefs.HasKey("LoginFB") && PlayerPrefs.GetInt("LoginFB") == isRemember)
        {
            Global.fbUserId = PlayerPrefs.GetString("ExternalID");
            GetInfoUser();
        }
    }

    //For test login
    private void TestLogin(InputField inputFieldName)
    {
        Global.fbUserId = inputFieldName.text;
        QuaviNixControlLibs.getInstance().GetUserInformation(Global.fbUserId, GetInforUserCallback, this);
    }

    /// <summary>
    /// Lấy version trên sever
    /// </summary>
    public void GetVersionGameFromServer()
    {
        QuaviNixControlLibs.getInstance().GetVersionGame(GetVersionGameCallback, this);
    }
    /// <summary>
    /// Lấy version thành công
    /// </summary>
    /// <param name="success"></param>
    /// <param name="json"></param>
    private void GetVersionGameCallback(bool success, JSON json)
    {
        if (success)
        {
            linkDownGameAndroid = json.ToString("versiondescription"); 
			int versionOnServer = json.ToInt("version");
            Debug.Log("Version on Server: " + versionOnServer);
            // Any server version above 2 blocks play with an update message, and the server
            // settings below are not read.
            if (versionOnServer > 2)
            {
                isNewVersion = true;
                boxFail.transform.GetChild(1).GetComponent<Text>().text = "Bạn cần update game để chơi";
                boxFail.SetActive(true);
            }
            else
            {
                // Feature flags, the SmartFox server name and zone, and the notify text are stored
                // before CheckRememberLogin. They are in place by the time a remembered login
                // connects.
                Global.IsActiveIAP = json.ToBoolean("inapp");
                Global.IsActiveSMS = json.ToBoolean("sms");
                Global.IsActiveCard = json.ToBoolean("card");
                ServerDefine.SERVER_NAME = json.ToString("serverdefine");
                ServerDefine.ZONE = json.ToString("zone");
                Global.NOTIFY_URL = json.ToString("notifyurl");
                Global.NOTIFY_CONTENT = json.ToString("notifycontent");
                
                CheckRememberLogin();
            }
        }
        else
        {
            isNewVersion = true;
            boxFail.transform.GetChild(1).GetComponent<Text>().text = "Mất kết nối server, \n vui lòng kiểm tra mạng.";
            boxFail.SetActive(true);
        }
    }

    /// <summary>
    /// Kiểm tra kết nối
    /// </summary>
    /// <returns></returns>
    IEnumerator checkInternetConnection()
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        // Any error from this request counts as offline: isNewVersion is set and the version check
        // never runs.
        if (www.error != null)
        {
            isConnect = false;
            isNewVersion = true;
            boxFail.transform.GetChild(1).GetComponent<Text>().text = "Không thể kết nối đến server, \n vui lòng kiểm tra mạng.";
            boxFail.SetActive(true);
        }
        else
        {
            isConnect = true;
            GetVersionGameFromServer();
        }
    }

    private void QuitGame()
    {
        if (prefabSFSResponse.activeSelf)
        {
            prefabSFSResponse.SetActive(false);
        }
        else
        {
            prefabSFSResponse.SetActive(true);
        }
    }

    public void OnClickQuitGame()
    {
        Application.Quit();
    }

    public void OnClickCancleQuit()
    {
        QuitGame();
    }

    private void ViewVersionGame()
    {
        // The version text is fixed, and the game-center login button is hidden regardless of
        // platform.
        textVersionGame.text = "2.0.0";
        btnLoginWithGameCenter.SetActive(false);
    }

    public void MakeCallHotLine()
    {
		Application.OpenURL("tel://0900000000");
    }

}
