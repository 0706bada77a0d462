/// <summary>
/// Scene names: the one shown now, and the one a screen's back button returns to.
/// </summary>
public class Scenes
{
    public static string CURRENTSCENE;
    public static string PASS_SCENE = "HomeOptionScene";
}
