/*
 * Wraps a game backend's REST calls behind one lazily created shared instance, which also caches
 * the fetched user profile, leaderboards, friends and mail. A request method stores the caller's
 * delegate in a field kept for that endpoint, builds a Hashtable body or a URL, and hands a
 * private handler to QuaviNixMethod. GET requests run as coroutines on the caller's MonoBehaviour,
 * while POST and PUT requests are started directly. Handlers compare _meta.status with "SUCCESS",
 * fill the matching cached list on getInstance() where one exists, and pass a success flag to the
 * stored delegate. Along with the flag they pass either the records node or the whole response.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class QuaviNixControlLibs {

	/// <summary>
	/// There is a single shared instance, created on the first getInstance call and reused
	/// afterwards. Every caller and every response handler therefore sees the same cached data and
	/// stored delegates.
	/// </summary>
	private static QuaviNixControlLibs QuaviNixController;
	public static QuaviNixControlLibs getInstance ()
	{
		if (QuaviNixController == null) {
			QuaviNixController = new QuaviNixControlLibs ();
		}
		
		return QuaviNixController;
	}
	/// <summary>
	/// Both values are passed to every QuaviNixMethod request below, so they must be set before the
	/// first call.
	/// </summary>
	private string SECRET_KEY = string.Empty;
	private string API_ID = string.Empty;
	
	private JSON results = new JSON();
	
	/// <summary>
	/// The cached results start as empty objects. On success the list handlers swap in brand-new
	/// lists, so references that callers took earlier keep the old contents.
	/// </summary>
	private UserInformationModel userInformation = new UserInformationModel (); // thông tin user
	private List<GameInformationModel> gameInformation = new List<GameInformationModel>();	// thông tin của các game
	private List<FriendsModel> listFriends = new List<FriendsModel>();	// danh sách bạn bè 
	private List<EventsModel> events = new List<EventsModel>(); // danh sách sự kiện
	private List<TopMasTerModel> topMaster = new List<TopMasTerModel>();// danh sách top cao thủ
	private List<TopRichesModel> topRiches = new List<TopRichesModel>(); // danh sách top đại gia
	private List<UserMailModel> userMail = new List<UserMailModel>();// danh sách mail

	/// <summary>
	/// Stores the caller's object by reference, so later changes the caller makes to it show
	/// through the getter. The other setters work the same way.
	/// </summary>
	public void setUserInformation (UserInformationModel _userInformation)
	{
		userInformation = _userInformation;
	}

	/// <summary>
	/// The setters accept null. This getter and the others below then create a fresh empty object
	/// in its place, so no get method returns null.
	/// </summary>
	public UserInformationModel getUserInformation() {
		if (userInformation == null) {
			userInformation = new UserInformationModel();
		}
		return userInformation;
	}

	public void setGameInformation (List<GameInformationModel> _gameInformation)
	{
		gameInformation = _gameInformation;
	}

	public List<GameInformationModel> getGameInformation() {
		if (gameInformation == null) {
			gameInformation = new List<GameInformationModel>();
		}
		return gameInformation;
	}

	public void setListFriends (List<FriendsModel> _listFriends)
	{
		listFriends = _listFriends;
	}
	
	public List<FriendsModel> getListFriends() {
		if (listFriends == null) {
			listFriends = new List<FriendsModel>();
		}
		return listFriends;
	}
	
	public void setEvents (List<EventsModel> _events)
	{
		events = _events;
	}
	
	public List<EventsModel> getEvents() {
		if (events == null) {
			events = new List<EventsModel>();
		}
		return events;
	}
	
	public void setTopMaster (List<TopMasTerModel> _topMaster)
	{
		topMaster = _topMaster;
	}
	
	public List<TopMasTerModel> getTopMaster() {
		if (topMaster == null) {
			topMaster = new List<TopMasTerModel>();
		}
		return topMaster;
	}
	
	public void setTopRiches (List<TopRichesModel> _topRiches) {
		topRiches = _topRiches;
	}
	
	public List<TopRichesModel> getTopRiches() {
		if (topRiches == null) {
			topRiches = new List<TopRichesModel>();
		}
		return topRiches;
	}
	
	public void setUserMail (List<UserMailModel> _userMail) {
		userMail = _userMail;
	}
	
	public List<UserMailModel> getUserMail() {
		if (userMail == null) {
			userMail = new List<UserMailModel>();
		}
		return userMail;
	}
	

	// method
	//post tạo player mới
	public delegate void callBackPostNewPlayer(bool isSuccess,JSON jsonResult);
	/// <summary>
	/// Holds the delegate from the most recent PostNewPlayer call. The handler invokes whatever is
	/// stored here when the reply arrives, so a second call made before the first reply replaces
	/// the delegate for both replies.
	/// </summary>
	callBackPostNewPlayer callBackPostNewPlayerService;
	/// <summary>
	/// Posts the external id and name as a new player. The avatar is fixed at 1 whatever the caller
	/// passes.
	/// </summary>
	public void PostNewPlayer(string externalId, string name, callBackPostNewPlayer callBack)
	{
		callBackPostNewPlayerService = callBack;
		
		Hashtable param = new Hashtable();
		param.Add("externalid", externalId);
		param.Add("name", name);
		param.Add("avatar", 1);
		
		QuaviNixMethod bp = new QuaviNixMethod();
		bp.PostAPI(ApiEntity.POST_NEW_PLAYER_URL, param, SECRET_KEY, API_ID, PostNewPlayerCallback);
	}
	
	/// <summary>
	/// Records is read before the status check so that both branches can hand the same node to the
	/// delegate.
	/// </summary>
	private void PostNewPlayerCallback(JSON jsonResult)
	{
		JSON jsData = jsonResult.ToJSON("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			string externalId = jsData.ToString("externalid");
			string name = jsData.ToString("name");
			string code = jsData.ToString("code");
			string avatar = jsData.ToString("avatar");
			// long.Parse throws when the money text is not a valid integer. In that case the
			// exception leaves this handler before the delegate below is called.
			long money = long.Parse (jsData.ToString("money"));
			callBackPostNewPlayerService (true,jsData);
		} else {
			callBackPostNewPlayerService (false,jsData);
		}
	}

	// cập nhật thông tin user
	callBackPostUserInformation callBackUserInformationService;
	public delegate void callBackPostUserInformation(bool isSuccess , JSON jsonResult);
	/// <summary>
	/// Sends the given avatar and marks the player online by always posting isonline as 1.
	/// </summary>
	public void PostUserInformation(string externalId, string avatar, callBackPostUserInformation callBack)
	{
		callBackUserInformationService = callBack;
		
		Hashtable param = new Hashtable();
		param.Add("externalid", externalId);
		param.Add("avatar", avatar);
		param.Add("isonline", 1);
		
		QuaviNixMethod bp = new QuaviNixMethod();
		bp.PostAPI(ApiEntity.POST_UPDATE_USER_INFORMATION, param, SECRET_KEY, API_ID, PostUserInformationCallback);
	}
	
	/// <summary>
	/// Follows the same shape as PostNewPlayerCallback. The delegate gets the records node, and a
	/// non-integer money value throws before it is reached.
	/// </summary>
	private void PostUserInformationCallback(JSON jsonResult)
	{
		JSON jsData = jsonResult.ToJSON("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			string externalId = jsData.ToString("externalid");
			string name = jsData.ToString("name");
			string code = jsData.ToString("code");
			string avatar = jsData.ToString("avatar");
			long money = long.Parse (jsData.ToString("money"));
			callBackUserInformationService (true,jsData);
			
		} else {
			callBackUserInformationService (false,jsData);
		}
	}


	/// <summary>
	/// gọi cho cả init và mua bcoin
	/// </summary>
	/// <param name="externalId">id của tk</param>
	/// <param name="deviceId">id của thiết bị</param>
	/// <param name="callBack">hàm trả về kquả</param>
	callBackPutInit callBackInitService;
	public delegate void callBackPutInit(bool isSuccess , JSON jsonResult);
	/// <summary>
	/// Apart from the two ids, each device field (push tracker, platform, screen size, name, brand,
	/// os, app version) is sent as the constant 1. The request goes through PutAPI rather than
	/// PostAPI.
	/// </summary>
	public void PutInit(string externalId, string deviceId, callBackPutInit callBack)
	{
		callBackInitService = callBack;
		
		Hashtable param = new Hashtable();
		param.Add("externalid", externalId);
		param.Add("deviceid", deviceId);
		param.Add("pushtrackerid", 1);
		param.Add("platform", 1);
		param.Add("screenwidth", 1);
		param.Add("screenheight", 1);
		param.Add("name", 1);
		param.Add("brand", 1);
		param.Add("os", 1);
		param.Add("appversion", 1);
		
		QuaviNixMethod bp = new QuaviNixMethod();
		bp.PutAPI(ApiEntity.POST_NEW_PLAYER_URL, param, SECRET_KEY, API_ID, PutInitCallback);
	}
	
	/// <summary>
	/// Passes the records node to the stored delegate in both branches and caches nothing.
	/// </summary>
	private void PutInitCallback(JSON jsonResult)
	{
		JSON jsData = jsonResult.ToJSON("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackInitService (true,jsData);
		} else {
			callBackInitService (false,jsData);
		}
	}

	//update thông tin player
	callBackGetUserInformation callBackGetUserInformationService;
	public delegate void callBackGetUserInformation(bool isSuccess, JSON jsonResult);
	/// <summary>
	/// Appends the external id directly to the base URL, so id "42" gives GET_USER_INFORMATION +
	/// "42". The GET runs as a coroutine on context, so that MonoBehaviour has to stay active until
	/// the reply comes back.
	/// </summary>
	public void GetUserInformation(string externalID, callBackGetUserInformation callBack, MonoBehaviour context)
	{
		callBackGetUserInformationService = callBack;
		QuaviNixMethod bp = new QuaviNixMethod();
		var url = ApiEntity.GET_USER_INFORMATION + externalID;
		context.StartCoroutine(bp.GetAPI(url, SECRET_KEY, API_ID, GetUserInformationCallback));
	}
	
	/// <summary>
	/// On success this rebuilds the cached profile from the records node. On failure it leaves the
	/// previously cached profile untouched.
	/// </summary>
	private void GetUserInformationCallback(JSON jsonResult)
	{
		JSON jsData = jsonResult.ToJSON("records");	
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			UserInformationModel userInformation = new UserInformationModel ();
			// The new model is registered on the shared instance before its fields are filled.
			// Because the same reference is stored, the assignments below are visible through
			// getUserInformation.
			getInstance().setUserInformation (userInformation);
			//gán kết quả từ Json vào các tham số
			userInformation.ExternalID = jsData.ToString ("externalid");
			userInformation.UserName = jsData.ToString ("name");
			userInformation.UserCode = jsData.ToString ("code");
			userInformation.UserAvatar = jsData.ToString ("avatar");
			userInformation.UserMoney = jsData.ToString ("money");
			
			JSON[] AccountsInformation;
			// Each element of the game array carries the results of one game. The loop runs once
			// per element, so the number of entries filled follows the server's array length.
			AccountsInformation = jsData.ToArray<JSON>("game");
			for (int i=0; i<AccountsInformation.Length; i++) {
				// Each element is an object keyed by its 1-based position: element 0 is read under
				// "1" and element 1 under "2". The values then go into GameResult at the 0-based
				// index i.
				JSON jsAccountsInformation = (AccountsInformation[i]).ToJSON(((i+1)).ToString());
				userInformation.GameResult[i].score = jsAccountsInformation.ToInt("score");
				userInformation.GameResult[i].numberWin = jsAccountsInformation.ToInt("numberofwin");
				userInformation.GameResult[i].numberLose = jsAccountsInformation.ToInt("numberoflose");
				userInformation.GameResult[i].numberDraw = jsAccountsInformation.ToInt("numberofdraw");
				userInformation.GameResult[i].numberGiveup = jsAccountsInformation.ToInt("numberofgiveup");
			}
			callBackGetUserInformationService (true,jsData);
		} else {
			callBackGetUserInformationService (false,jsData);
		}
	}


	// lấy danh sách top cao thủ
	callBackGetListTopMaster callBackGetListTopMasterService;
	public delegate void callBackGetListTopMaster(bool isSuccess, JSON jsonResult);
	//lấy danh sách top cao thủ
	public void GetListTopMaster(int game ,callBackGetListTopMaster callBack, MonoBehaviour context)
	{
		callBackGetListTopMasterService = callBack;
		QuaviNixMethod bp = new QuaviNixMethod();
		// The game number sits between the base URL and the paging suffix, so game 3 gives
		// GET_LIST_TOP_MASTER + "3" + PARAM_RECORD_PER.
		var url = ApiEntity.GET_LIST_TOP_MASTER + game + ApiEntity.PARAM_RECORD_PER;
		context.StartCoroutine(bp.GetAPI(url, SECRET_KEY, API_ID, GetListTopMasterCallback));
	}
	
	/// <summary>
	/// Turns each record into a TopMasTerModel and appends it in the order the server returned. The
	/// whole response, not just records, goes to the delegate.
	/// </summary>
	private void GetListTopMasterCallback(JSON jsonResult)
	{
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			JSON[] arrJSON; // mang chua ket qua tra ve
			//lay ket qua ra
			arrJSON = jsonResult.ToArray<JSON>("records");
			
			// Because the list is swapped only here, a failed request keeps the previous
			// leaderboard cached instead of clearing it.
			getInstance().setTopMaster ( new List<TopMasTerModel>()); // neu thanh cong thi moi new object
			for (int i=0; i<arrJSON.Length;i++)
			{
				TopMasTerModel TopMasTermModel = new TopMasTerModel();
				//gán kết quả từ Json vào các tham số
				TopMasTermModel.UserId = arrJSON[i].ToString ("externalid");
				TopMasTermModel.UserName = arrJSON[i].ToString ("name");
				TopMasTermModel.Avatar = arrJSON[i].ToString ("avatar");
				// The level shown for a top player is taken from the score field.
				TopMasTermModel.UserLevel = arrJSON[i].ToInt ("score");
				TopMasTermModel.UserNumberWins = arrJSON[i].ToInt ("numberofwin");
				TopMasTermModel.UserNumberLoses = arrJSON[i].ToInt ("numberoflose");
				TopMasTermModel.UserNumberDraws = arrJSON[i].ToInt ("numberofdraw");
				TopMasTermModel.UserNumberGiveUp = arrJSON[i].ToInt ("numberofgiveup");
				getInstance().getTopMaster().Add (TopMasTermModel);
			}
			callBackGetListTopMasterService (true,jsonResult);
		} else {
			callBackGetListTopMasterService (false,jsonResult);
		}
	}


	//lấy danh sách sự kiện
	callBackGetListEvent callBackGetListEventService;
	public delegate void callBackGetListEvent(bool isSuccess, JSON[] jsonResult);
	public void GetListEvent(callBackGetListEvent callBack, MonoBehaviour context)
	{
		callBackGetListEventService = callBack;
		QuaviNixMethod bp = new QuaviNixMethod();
		context.StartCoroutine( bp.GetAPI(ApiEntity.GET_LIST_EVENT, SECRET_KEY, API_ID, GetListEventCallback));
	}
	
	private void GetListEventCallback(JSON jsonResult)
	{
		// The records array goes straight to the delegate. Unlike the leaderboard handlers, this
		// one does not touch the cached events list.
		JSON[] jsData = jsonResult.ToArray<JSON>("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackGetListEventService(true,jsData);
		} else {
			callBackGetListEventService(false,jsData);
		}
	}

	//lấy danh sách sự kiện ngoài màn hình home
	callBackGetListEventOnHome callBackGetListEventOnHomeService;
	public delegate void callBackGetListEventOnHome(bool isSuccess, JSON[] jsonResult);
	
	public void GetListEventOnHome(callBackGetListEventOnHome callBack, MonoBehaviour context)
	{
		callBackGetListEventOnHomeService = callBack;
		QuaviNixMethod bp = new QuaviNixMethod();
		// The user id comes from GameConfig.User.IdUser, not from a parameter, and is appended
		// after "&externalid=".
		context.StartCoroutine( bp.GetAPI(ApiEntity.GET_LIST_EVENT_ON_HOME + "&externalid=" + GameConfig.User.IdUser, SECRET_KEY, API_ID, GetListEventOnHomeCallback));
	}
	
	private void GetListEventOnHomeCallback(JSON jsonResult)
	{
		JSON[] jsData = jsonResult.ToArray<JSON>("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackGetListEventOnHomeService(true,jsData);
		} else {
			callBackGetListEventOnHomeService(false,jsData);
		}
	}


	public delegate void callBackGetListTopRiches(bool isSuccess, JSON jsonResult);
	callBackGetListTopRiches callBackGetListTopRichesService;
	//lấy danh sách top đại gia
	public void GetListTopRiches(callBackGetListTopRiches callBack, MonoBehaviour context)
	{
		callBackGetListTopRichesService = callBack;
		QuaviNixMethod bp = new QuaviNixMethod();
		// Only the paging suffix is added, so this leaderboard is not split by game the way
		// GetListTopMaster is.
		var url = ApiEntity.GET_LIST_TOP_RICHES + ApiEntity.PARAM_RECORD_PER;
		context.StartCoroutine(bp.GetAPI(url, SECRET_KEY, API_ID, GetListTopRichesCallback));
	}
	
	private void GetListTopRichesCallback(JSON jsonResult)
	{
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			JSON[] arrJSON; // mang chua ket qua tra ve
			//lay ket qua ra
			arrJSON = jsonResult.ToArray<JSON>("records");
			
			// As with the top-master list, the cache is replaced only on success, and rows are
			// appended in response order.
			getInstance().setTopRiches ( new List<TopRichesModel>()); // neu thanh cong thi moi new object
			for (int i=0; i<arrJSON.Length;i++)
			{
				TopRichesModel TopRichsModel = new TopRichesModel();
				//gán kết quả từ Json vào các tham số
				TopRichsModel.UserId = arrJSON[i].ToString ("externalid");
				TopRichsModel.UserName = arrJSON[i].ToString ("name");
				// long.Parse throws on non-integer money text, which aborts the handler before the
				// delegate is called. The level is read from the code field, and the avatar is
				// read as an int.
				TopRichsModel.UserMoney = long.Parse (arrJSON[i].ToString ("money"));
				TopRichsModel.UserLevel = arrJSON[i].ToInt ("code");
				TopRichsModel.UserAvatar = arrJSON[i].ToInt ("avatar");
				getInstance().getTopRiches().Add (TopRichsModel);
			}
			callBackGetListTopRichesService (true,jsonResult);
		} else {
			callBackGetListTopRichesService (false,jsonResult);
		}
	}


	//put yêu cầu kết bạn 
	callBackPutRequestFriend callBackPutRequestFriendService;
	public delegate void callBackPutRequestFriend(bool isSuccess, JSON jsonResult);
	/// <summary>
	/// Despite the put prefix, this goes through PostAPI. The caller's id is sent as myid in the
	/// body, and the target friend's id is appended to the URL.
	/// </summary>
	public void putRequestFriend(string myId, string friendId, callBackPutRequestFriend callBack, MonoBehaviour context)
	{
		callBackPutRequestFriendService = callBack;
		Hashtable param = new Hashtable ();
		param.Add ("myid", myId);
		QuaviNixMethod bp = new QuaviNixMethod();
		var url = ApiEntity.POST_REQUEST_FRIEND_URL + friendId;
		bp.PostAPI (url, param, SECRET_KEY, API_ID, PutRequestFriendCallback);
	}
	/// <summary>
	/// Hands the delegate only the records node, not the full response.
	/// </summary>
	private void PutRequestFriendCallback(JSON jsonResult){
		JSON jsData = jsonResult.ToJSON("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackPutRequestFriendService(true,jsData);
		} else {
			callBackPutRequestFriendService (false,jsData);
		}

	}

	//lấy danh sách bạn bè
	public delegate void callBackGetListFriends(bool isSuccess, JSON jsonResult);
	callBackGetListFriends callBackGetListFriendsService;
	/// <summary>
	/// The owner's external id is appended to the friends URL, and the request runs as a coroutine
	/// on context.
	/// </summary>
	public void GetListFriends(string externalId ,callBackGetListFriends callBack, MonoBehaviour context){
		callBackGetListFriendsService = callBack;
		QuaviNixMethod bp = new QuaviNixMethod ();
		var url = ApiEntity.GET_LIST_FRIENDS_URL + externalId;
		context.StartCoroutine(bp.GetAPI(url, SECRET_KEY, API_ID, GetListFriendsCallback));
		
	}
	private void GetListFriendsCallback(JSON jsonResult){
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			JSON[] arrJSON;
			arrJSON = jsonResult.ToArray<JSON>("records");
			// The friends cache is replaced only on success and then filled in response order.
			getInstance().setListFriends (new List<FriendsModel>());
			for (int i=0; i<arrJSON.Length; i++){
				FriendsModel listFriendsManagementModel = new FriendsModel();
				listFriendsManagementModel.UserId = arrJSON[i].ToString("userid");
				listFriendsManagementModel.UserName = arrJSON[i].ToString("username");
				// long.Parse throws on non-integer money text, which stops the handler before the
				// delegate is called.
				listFriendsManagementModel.UserMoney = long.Parse (arrJSON[i].ToString ("money"));
				// The avatar number comes from the employee key. isonline is read as an int that
				// the caller interprets.
				listFriendsManagementModel.UserAvatar = arrJSON[i].ToInt("employee");
				listFriendsManagementModel.IsOnline = arrJSON[i].ToInt("isonline");
				getInstance().getListFriends().Add(listFriendsManagementModel);
				
			}
			callBackGetListFriendsService(true,jsonResult);
		} else {
			callBackGetListFriendsService (false,jsonResult);
		}
	}

	public delegate void callBackPostDeleteFriend(bool isSuccess, JSON jsonResult);
	callBackPostDeleteFriend callBackPostDeleteFriendService;
	/// <summary>
	/// Same shape as putRequestFriend: myid goes in the body and the friend id goes on the URL.
	/// This handler passes the whole response instead of the records node.
	/// </summary>
	public void PostDeleteFriend(string myId, string friendId, callBackPostDeleteFriend callBack, MonoBehaviour context){
		callBackPostDeleteFriendService = callBack;
		Hashtable param = new Hashtable ();
		param.Add ("myid", myId);
		QuaviNixMethod bp = new QuaviNixMethod();
		var url = ApiEntity.POST_DELETE_FRIEND_URL + friendId;
		bp.PostAPI (url, param, SECRET_KEY, API_ID, PostDeleteFriendCallback);

	}

	private void PostDeleteFriendCallback(JSON jsonResult)
	{
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackPostDeleteFriendService (true, jsonResult);
		} else {
			callBackPostDeleteFriendService(false, jsonResult);
		}
	}


	//get lấy danh sách mail
	public delegate void callBackGetListMail(bool isSuccess, JSON jsonResult);
	callBackGetListMail callBackGetListMailService;
	/// <summary>
	/// The external id is appended to the mail URL, and the request runs as a coroutine on context.
	/// </summary>
	public void GetListMails(string externalId, callBackGetListMail callBack, MonoBehaviour context){
		callBackGetListMailService = callBack;
		QuaviNixMethod bp = new  QuaviNixMethod();
		var url = ApiEntity.GET_LIST_MAIL + externalId;
		context.StartCoroutine( bp.GetAPI(url, SECRET_KEY, API_ID, GetListMailCallback));
	}

	private void GetListMailCallback(JSON jsonResult){
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			JSON[] arrJSON; // mang chua ket qua tra ve
			//lay ket qua ra
			arrJSON = jsonResult.ToArray<JSON>("records");
			
			// The mail cache is replaced only on success. The isread and datecreated fields are
			// kept as raw strings without parsing.
			getInstance().setUserMail ( new List<UserMailModel>()); // neu thanh cong thi moi new object
			for (int i=0; i<arrJSON.Length;i++)
			{
				UserMailModel userMailModel = new UserMailModel();
				//gán kết quả từ Json vào các tham số
				userMailModel.MailId = arrJSON[i].ToString ("id");
				userMailModel.MailTitle = arrJSON[i].ToString ("title");
				userMailModel.MailContent = arrJSON[i].ToString ("content");
				userMailModel.MailIsRead = arrJSON[i].ToString ("isread");
				userMailModel.MailDate = arrJSON[i].ToString ("datecreated");
				getInstance().getUserMail().Add (userMailModel);
			}
			
			if (callBackGetListMailService != null) {callBackGetListMailService (true,jsonResult);}
		} else {
			callBackGetListMailService(false,jsonResult);
		}
	}

	//*****lấy ra version game
	public delegate void callBackGetVersionGame(bool isSuccess, JSON jsonResult);
	callBackGetVersionGame callBackGetVersionGameService;
	/// <summary>
	/// Fetches from a fixed URL with no parameters, and the records node is returned to the
	/// delegate without being cached.
	/// </summary>
	public void GetVersionGame( callBackGetVersionGame callBack, MonoBehaviour context){
		callBackGetVersionGameService = callBack;
		QuaviNixMethod bp = new QuaviNixMethod();
		context.StartCoroutine(bp.GetAPI(ApiEntity.GET_VERSION_GAME, SECRET_KEY, API_ID, GetVersionGameCallback));
	}

	private void GetVersionGameCallback(JSON jsonResult){
		JSON jsData = jsonResult.ToJSON("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackGetVersionGameService (true, jsData);
		} else {
			callBackGetVersionGameService (false, jsData);
		}
	}

	//post xóa mail trước khi nhận cup bill
	public delegate void callBackPostDeleteMail(bool isSuccess, JSON jsonResult);
	callBackPostDeleteMail callBackPostDeleteMailService;
	/// <summary>
	/// The mail id goes on the URL and the owner's id goes in the body as externalid. PostReadMail
	/// below follows the same shape against POST_READ_MAIL.
	/// </summary>
	public void PostDeleteMail(string mailId, string userId, callBackPostDeleteMail callBack, MonoBehaviour context){
		callBackPostDeleteMailService = callBack;
		Hashtable param = new Hashtable ();
		param.Add ("externalid", userId);
		QuaviNixMethod bp = new QuaviNixMethod();
		var url = ApiEntity.POST_DELETE_MAIL + mailId;
		bp.PostAPI (url, param, SECRET_KEY, API_ID, PostDeleteMailCallback);
	}
	
	/// <summary>
	/// Passes the whole response to the delegate. The cached mail list is not changed, so a later
	/// GetListMails call is what refreshes it.
	/// </summary>
	private void PostDeleteMailCallback(JSON jsonResult)
	{
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackPostDeleteMailService (true, jsonResult);
		} else {
			callBackPostDeleteMailService(false, jsonResult);
		}
	}

	//post read mail
	public delegate void callBackPostReadMail(bool isSuccess, JSON jsonResult);
	callBackPostReadMail callBackPostReadMailService;
	public void PostReadMail(string mailId, string userId, callBackPostReadMail callBack, MonoBehaviour context){
		callBackPostReadMailService = callBack;
		Hashtable param = new Hashtable ();
		param.Add ("externalid", userId);
		QuaviNixMethod bp = new QuaviNixMethod();
		var url = ApiEntity.POST_READ_MAIL + mailId;
		bp.PostAPI (url, param, SECRET_KEY, API_ID, PostReadMailCallback);
	}
	
	private void PostReadMailCallback(JSON jsonResult)
	{
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackPostReadMailService (true, jsonResult);
		} else {
			callBackPostReadMailService(false, jsonResult);
		}
	}

	//***Check date
	public delegate void callBackPostCheckDate(bool isSuccess, JSON jsonResult);
	callBackPostCheckDate callBackPostCheckDateService;
	/// <summary>
	/// Sends an empty body, so the user id travels only in the URL suffix.
	/// </summary>
	public void PostCheckDate(string userId, callBackPostCheckDate callBack, MonoBehaviour context){
		callBackPostCheckDateService = callBack;
		Hashtable param = new Hashtable ();
		QuaviNixMethod bp = new QuaviNixMethod();
		var url = ApiEntity.POST_CHECK_DATE_URL + userId;
		bp.PostAPI (url, param, SECRET_KEY, API_ID, PostCheckDateCallback);
	}
	
	/// <summary>
	/// Hands the delegate the records node in both branches.
	/// </summary>
	private void PostCheckDateCallback(JSON jsonResult)
	{
		JSON jsData = jsonResult.ToJSON("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackPostCheckDateService (true, jsData);
		} else {
			callBackPostCheckDateService(false, jsData);
		}
	}

	//***Mua B Coin by Card
	public delegate void callBackPostBuyBCoinByCard (bool isSuccess, JSON json);
	callBackPostBuyBCoinByCard callBackPostBuyBCoinByCardService;


	/// <summary>
	/// Card type, serial and code are posted as card_type, card_seri and card_code, together with
	/// the player's external id.
	/// </summary>
	public void PostBuyBCoinByCard(string type, string serial, string password, string externalID, callBackPostBuyBCoinByCard callBack)
	{
		callBackPostBuyBCoinByCardService = callBack;
		Hashtable param = new Hashtable ();
		param.Add ("card_type", type);
		param.Add ("card_seri", serial);
		param.Add ("card_code", password);
		param.Add ("externalid", externalID);
		param.Add ("partnerId", "YOUR_PARTNER_ID");
		QuaviNixMethod bp = new QuaviNixMethod ();
		bp.PostAPI (ApiEntity.POST_BUY_BCOIN_CARD_URL, param, SECRET_KEY, API_ID, PostBuyBCoinByCardCallback);
	}
	
	private void PostBuyBCoinByCardCallback (JSON jsonResult)
	{
		JSON jsData = jsonResult.ToJSON("records");
		if (jsonResult.ToJSON("_meta")["status"].ToString() == "SUCCESS") {
			callBackPostBuyBCoinByCardService (true, jsData);
		}
	}


	//***Get bCoin by cộng tác viên
	public delegate void callBackPostGetBCoinFree (bool isSuccess, JSON json);
	callBackPostGetBCoinFree callBackPostGetBCoinFreeService;
	/// <summary>
	/// The stored callback is told whether the status is SUCCESS.
	/// </summary>
	public void PostGetBCoinFree (string username, string userID, callBackPostGetBCoinFree callBack)
	{
		// Sends the username and user id in the body, with no URL suffix.
		callBackPostGetBCoinFreeService = callBack;
		Hashtable param = new Hashtable ();
		param.Add ("username", username);
		param.Add ("user_id", userID);
		QuaviNixMethod bp = new QuaviNixMethod ();
		bp.PostAPI (ApiEntity.POST_CTV, param, SECRET_KEY, API_ID, PostGetBCoinFreeCallback);
	}
	
	/// <summary>
	/// Hands the delegate the records node, not the full response, in both branches.
	/// </summary>
	private void PostGetBCoinFreeCallback (JSON jsonResult)
	{
		JSON jsData = jsonResult.ToJSON ("records");
		if (jsonResult.ToJSON ("_meta") ["status"].ToString () == "SUCCESS") {
			callBackPostGetBCoinFreeService (true, jsData);
		} else {
			callBackPostGetBCoinFreeService (false, jsData);
		}
	}
}
