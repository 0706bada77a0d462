/// <summary>
/// The chosen game and the room's terms.
/// </summary>
public class GameConfig
{
    public enum CHAT { CHAT_EMOTION, CHAT_QUICK, CHAT_CUSTOM }

    public static int GameKind;
    public static int RoomTime;
    public static long RoomMoney;
    public static UserModel User;
    public static bool isBeKick;
}
