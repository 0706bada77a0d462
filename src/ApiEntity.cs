/*
 * Server endpoint addresses, each built once by appending a path to BASE_URL when the class is
 * first used.
 */
using UnityEngine;

public class ApiEntity 
{
	public const string partNerID = "YOUR_PARTNER_ID";
	
	/// <summary>
	/// Static initializers run top to bottom, so every URL below copies BASE_URL at that moment;
	/// changing BASE_URL later leaves them unchanged.
	/// </summary>
	public static string BASE_URL = "https://gameapi.example/api/v1/";
   
	public static string POST_BUY_BCOIN_CARD_URL = BASE_URL+"quavinix/payment/card/";
	public static string POST_CTV = BASE_URL+ "quavinix/user/introduced/"; 
	
	/// <summary>
	/// These three strings are identical, so the value alone cannot tell the create, read and
	/// update requests apart.
	/// </summary>
	public static string POST_NEW_PLAYER_URL = BASE_URL + "quavinix/user/";
	public static string GET_USER_INFORMATION = BASE_URL + "quavinix/user/";
	public static string PUT_USER_INFORMATION = BASE_URL+"quavinix/user/";
	
	public static string GET_LIST_MAIL = BASE_URL+ "quavinix/mail/";
	public static string POST_UPDATE_USER_INFORMATION = BASE_URL+"quavinix/user/online";
	public static string GET_VERSION_GAME = BASE_URL + "quavinix/version";
	
	public static string POST_REQUEST_FRIEND_URL = BASE_URL + "quavinix/friend/";
	public static string POST_DELETE_FRIEND_URL = BASE_URL + "quavinix/friend/unfriend/";
	public static string GET_LIST_FRIENDS_URL = BASE_URL + "quavinix/friend/";
		
	public static string PUT_INIT_URL = BASE_URL+"quavinix/mobile/";
	public static string GET_TOP_SOCRE_URL = BASE_URL + "quavinix";
	
	/// <summary>
	/// Starts with "&amp;", so it only fits after a URL that already has a query string.
	/// </summary>
	public static string PARAM_RECORD_PER = "&recordPerPage=100";
	public static string POST_IMAGE_URL =  BASE_URL + "quavinix";

	public static string GET_LIST_EVENT = BASE_URL + "quavinix/event";
	/// <summary>
	/// GET_LIST_EVENT must be declared above this line, because it is read here.
	/// </summary>
	public static string GET_LIST_EVENT_ON_HOME = GET_LIST_EVENT +"?ishome=1";
	/// <summary>
	/// Ends with "game=", so callers append the game value.
	/// </summary>
	public static string GET_LIST_TOP_MASTER = BASE_URL + "quavinix/rank/level?game=";	
	public static string GET_LIST_TOP_RICHES = BASE_URL + "quavinix/rank/money";	
	public static string POST_DELETE_MAIL = BASE_URL + "quavinix/mail/";	
	public static string POST_READ_MAIL = BASE_URL + "quavinix/mail/read/";


	public static string POST_CHECK_DATE_URL =BASE_URL+ "quavinix/money/checkgift/"; 
}
