/// <summary>
/// The game server and zone, as the version reply gives them.
/// </summary>
public class ServerDefine
{
    public static string SERVER_NAME;
    public static string ZONE;
}
