/// <summary>
/// Values shared by the login and home screens for the whole run.
/// </summary>
public class Global
{
    public static bool IsActiveIAP;
    public static bool IsActiveSMS;
    public static bool IsActiveCard;
    public static bool isNewPlayer;
    public static bool isOpenQuavinix;
    public static long moneyFirstLogin;
    public static string fbUserId;
    public static string fbUserName;
    public static string NOTIFY_URL;
    public static string NOTIFY_CONTENT;
}
