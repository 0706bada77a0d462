using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

/// <summary>
/// The popup of a table's messages that are not game play: the room's settings, and money another
/// player sent.
/// </summary>
public class SFSResponseOutGamePlay : MonoBehaviour
{
    public Text txtMessage;

    public void ShowSettingRoom(int gameKind, SFSObject data)
    {
        string message = "Tiền cược: " + Utility.ConvertMoneyFormat(data.GetLong("Money"));
        if (data.ContainsKey("Time"))
        {
            message += "\nThời gian: " + data.GetInt("Time") + "s";
        }
        txtMessage.text = message;
    }

    public void GetResponseRecieveMoney(SFSObject data)
    {
        txtMessage.text = data.GetUtfString("UserName") + " đã tặng bạn " + Utility.ConvertMoneyFormat(data.GetLong("Money"));
    }
}
