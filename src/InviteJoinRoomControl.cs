/*
 * Opens the info box before asking for a player's profile, so the box shows while the reply is
 * pending. On success the reply fills the name, money and avatar; on failure the box keeps what it
 * showed before. Adding and removing a friend both send the logged-in user's id with the other
 * player's id, and they share one callback that only logs the outcome. Each online-list reply
 * replaces the whole list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

/// <summary>
/// A table's player box: another player's profile, adding or removing them as a friend, and the
/// list of players online to invite.
/// </summary>
public class InviteJoinRoomControl : MonoBehaviour
{
    public GameObject boxInfoInGame;
    public Text txtName;
    public Text txtMoney;
    public Image imgAvatar;
    public List<string> listUserOnline = new List<string>();

    public void GetInfoPlayerInGame(string idUser)
    {
        boxInfoInGame.SetActive(true);
        QuaviNixControlLibs.getInstance().GetUserInformation(idUser, GetInfoPlayerCallback, this);
    }

    void GetInfoPlayerCallback(bool success, JSON json)
    {
        if (success)
        {
            txtName.text = json.ToString("name");
            // long.Parse throws if "money" is not a whole number, so a malformed reply stops here
            // before the avatar is set.
            txtMoney.text = Utility.ConvertMoneyFormat(long.Parse(json.ToString("money")));
            imgAvatar.sprite = Utility.GetAvatarGame(json.ToInt("avatar"));
        }
    }

    public void OnCloseBoxInfoInGame()
    {
        boxInfoInGame.SetActive(false);
    }

    public void OnClickAddFriend(string idUser)
    {
        QuaviNixControlLibs.getInstance().putRequestFriend(GameConfig.User.IdUser, idUser, FriendCallback, this);
    }

    public void DeleteFriend(string idUser)
    {
        QuaviNixControlLibs.getInstance().PostDeleteFriend(GameConfig.User.IdUser, idUser, FriendCallback, this);
    }

    void FriendCallback(bool success, JSON json)
    {
        Debug.Log("Friend " + (success ? "updated" : "not updated"));
    }

    public void ResponseGetUserOnline(SFSObject data)
    {
        listUserOnline = new List<string>(data.GetUtfStringArray("UserName"));
    }
}
