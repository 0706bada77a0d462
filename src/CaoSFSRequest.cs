/*
 * Static helpers that each pack a small SFSObject and send it through
 * SmartFoxConnection.SendReadyMsg under a named command. Flip requests carry the local seat from
 * GameCao.myOrder. Leave requests carry a user id, so the same command serves both leaving and
 * kicking.
 */
using UnityEngine;
using B_ConnectServer.ConnectFox;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Requests;

public class CaoSFSRequest : MonoBehaviour {   
    public static void SendBuzz()
    {        
        // Buzz and start-game send an empty payload; the command name alone identifies the
        // request.
        SFSObject param = new SFSObject();   
        SmartFoxConnection.SendReadyMsg(param, "BPlayerBuzz");
    }
    public static void SendReady(int order)
    {      
        SFSObject param = new SFSObject();
        param.PutInt("OrderPlayer", order);
        SmartFoxConnection.SendReadyMsg(param, "BPlayerReady");
    }
    public static void SendStartGame()
    {
        SFSObject param = new SFSObject();      
        SmartFoxConnection.SendReadyMsg(param, "BPlayerStartGame");
    }
    public static void SendLeaveRoom(string idUser)
    {
        SFSObject param = new SFSObject();
        param.PutUtfString("IdUser", idUser);
        SmartFoxConnection.SendReadyMsg(param, "PlayerLeaveRoom");
    }
    public static void SendFlipCard(int index)
    {       
        SFSObject param = new SFSObject();
        param.PutInt("OrderPlayer", GameCao.myOrder);
        // Index is the card's slot in the hand, as stored in CaoCard.index when it was dealt.
        param.PutInt("Index", index);
        SmartFoxConnection.SendReadyMsg(param, "CaoFlipCard");
    }
    public static void SendFlipAllCard()
    {       
        SFSObject param = new SFSObject();
        param.PutInt("OrderPlayer", GameCao.myOrder);
        SmartFoxConnection.SendReadyMsg(param, "CaoFlipAllCard");
    }
}
