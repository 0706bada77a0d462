/// <summary>
/// Results for one game kind, written by GetUserInformationCallback by array index.
/// </summary>
public class GameResultModel
{
	public int score;
	/// <summary>
	/// The number maps to a game as listed here: 1 to 5.
	/// </summary>
	public int gameKind; /// 1 là tiến lên, 2 là phỏm, 3 là binh xập xám, 4 là liêng, 5 là xì tố.
	public int numberWin; // số thắng
	public int numberLose; /// số thua
	public int numberDraw; // số hòa
	public int numberGiveup; // số giveup
}
