using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Logging;
/// <summary>
/// Static senders for table actions. Each one builds an SFSObject and hands it to
/// SmartFoxConnection.SendReadyMsg under a command name. Replies with names such as PhomReady and
/// PhomHitCard are handled in PhomSFSResponse.
/// </summary>
public class PhomRequest : MonoBehaviour {
    /// <summary>
    /// Gui goi tin khi thoat phong
    /// </summary>
    /// <param name="idUser"></param>
    public static void SendLeaveRoom(string idUser) {
        SFSObject _objSend = new SFSObject();
        _objSend.PutUtfString("IdUser", idUser);
        SmartFoxConnection.SendReadyMsg(_objSend, "PlayerLeaveRoom");
    }

    /// <summary>
    /// Gui goi tin setting ban
    /// </summary>
    /// <param name="money"></param>
    /// <param name="time"></param>
    /// <param name="password"></param>
    /// <param name="maxMember"></param>
    public static void SendSettingRoom(long money, int time, string password, int maxMember) {
        SFSObject _objSend = new SFSObject();
        _objSend.PutLong("Money", money);
        _objSend.PutInt("Time", time);
        _objSend.PutUtfString("Password", password);
        _objSend.PutInt("MaxMember", maxMember);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomSetting");
    }

    /// <summary>
    /// Gui goi tin buzz for user
    /// </summary>
    public static void SendBuzz() {
        // A buzz carries no fields. The receiving side only raises an alert.
        SFSObject _objSend = new SFSObject();
        SmartFoxConnection.SendReadyMsg(_objSend, "BPlayerBuzz");
    }

    /// <summary>
    /// gui yeu cau san sang
    /// </summary>
    public static void SendReady(int order) {
        // The PhomReady reply carries OrderPlayer. That value is compared with GamePhom.myOrder to
        // decide whether a failed reply shows an alert.
        SFSObject _objSend = new SFSObject();
        _objSend.PutInt("OrderPlayer", order);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomReady");
    }

    /// <summary>
    /// gui yeu cau bắt đầu game
    /// </summary>
    public static void SendStartGame() {
        SFSObject _objSend = new SFSObject();
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomStart");
    }

    /// <summary>
    /// gui goi tin lay bai tu deck
    /// </summary>
    public static void SendTakeCard(int order) {
        SFSObject _objSend = new SFSObject();
        _objSend.PutInt("OrderPlayer", order);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomTakeCard");
    }

    /// <summary>
    /// gui goi tin bat cac bai cua user truoc
    /// </summary>
    /// <param name="idCards"></param>
    /// <param name="order"></param>
    public static void SendCatchCard(int[] idCards, int order) {
        // Card ids are indexes into the deck. The reply handlers look them up as
        // game.Deck.Cards[id].
        SFSObject _objSend = new SFSObject();
        _objSend.PutInt("OrderPlayer", order);
        _objSend.PutIntArray("IdCard", idCards);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomCatchCard");
    }

    /// <summary>
    /// gui goi tin tung bai
    /// </summary>
    /// <param name="idCard"></param>
    public static void SendHitCard(int order, int idCard) {
        // Only one card id is sent per hit. The reply returns the id under IdCard when Success is
        // true.
        SFSObject _objSend = new SFSObject();
        _objSend.PutInt("OrderPlayer", order);
        _objSend.PutInt("IdCard", idCard);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomHitCard");
    }

    /// <summary>
    /// gui goi tin ha phom
    /// </summary>
    /// <param name="idCards"></param>
    /// <param name="order"></param>
    public static void SendCreatePhom(int[] idCards, int order) {
        SFSObject _objSend = new SFSObject();
        _objSend.PutInt("OrderPlayer", order);
        _objSend.PutIntArray("IdCard", idCards);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomCreatePhom");
    }

    /// <summary>
    /// Gui goi tin bo bai
    /// </summary>
    /// <param name="order"></param>
    public static void SendShowPhom(int order) {
        SFSObject _objSend = new SFSObject();
        _objSend.PutInt("OrderPlayer", order);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomShowPhom");
    }

    /// <summary>
    /// Gui goi tin gui bai
    /// </summary>
    /// <param name="order"></param>
    public static void SendSendCard(int order) {
        // Only the seat order is sent. The cards involved come back from the server in the
        // PhomSendCard reply.
        SFSObject _objSend = new SFSObject();
        _objSend.PutInt("OrderPlayer", order);
        SmartFoxConnection.SendReadyMsg(_objSend, "PhomSendCard");
    }
}
