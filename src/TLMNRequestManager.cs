/*
 * Sends the card game's client actions to the server as SmartFox extension requests, with one
 * static method per action. Each method builds a fresh SFSObject payload, adds the seat order and
 * any action data, and passes it to the shared SmartFoxConnection.Connection. The class keeps no
 * state of its own. Playing a hand or passing also deactivates in-game objects through
 * GameTLMN.instance right after sending.
 */
using System;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;

// TLMN Request Manager
public class TLMNRequestManager
{
    /// <summary>
    /// Ready, BoReady and Start put the seat under the "Order" key, while hand, pass and leave
    /// requests use "OrderPlayer".
    /// </summary>
    public static void SendReady(int order)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt("Order", order);
        SmartFoxConnection.Connection.Send(new ExtensionRequest("TLMNReady", sfsObject));
    }
    public static void SendBoReady(int order)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt("Order", order);
        SmartFoxConnection.Connection.Send(new ExtensionRequest("TLMNBoReady", sfsObject));
    }
    public static void SendStart(int order)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt("Order", order);
        SmartFoxConnection.Connection.Send(new ExtensionRequest("TLMNStart", sfsObject));
    }

    public static void SendHand(TLMNHand hand, int order)
    {
        var sfsObject = new SFSObject();

        int[] hand_array = new int[hand.CardCount()];
        for (int i = 0; i < hand.CardCount(); i++)
        {
            // Card Ids are copied in the hand's own card order, so a hand whose cards have Ids 5
            // and 18 is sent as [5, 18].
            hand_array[i] = hand.Cards[i].Id;
        }

        sfsObject.PutIntArray("TLMNHand", hand_array);
        sfsObject.PutInt("OrderPlayer", order);
        // The hand type is sent as its ToString name, not as a number.
        sfsObject.PutUtfString("TLMNPutHandType", hand.Type.ToString());
        SmartFoxConnection.Connection.Send(new ExtensionRequest("TLMNPutHand", sfsObject));
        GameTLMN.instance.DeactiveInGameObject();
    }

    public static void SendPass(int order)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt("OrderPlayer", order);
        SmartFoxConnection.Connection.Send(new ExtensionRequest("TLMNPass", sfsObject));
        // As in SendHand, the in-game objects are deactivated only after the request has been
        // sent.
        GameTLMN.instance.DeactiveInGameObject();
    }

    public static void SendJoinRoom()
    {
        var sfsObject = new SFSObject();
        // The join request and the buzz request carry an empty payload.
        SmartFoxConnection.Connection.Send(new ExtensionRequest("TLMNJoinRoom", sfsObject));
    }

    /// <summary>
    /// Rời phòng
    /// </summary>
    public static void SendLeaveRoom(int order, string idUser)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt("OrderPlayer", order);
        sfsObject.PutUtfString("IdUser", idUser);
        SmartFoxConnection.Connection.Send(new ExtensionRequest("TLMNLeaveRoom", sfsObject));
    }

    public static void SendBuzz()
    {
        var sfsObject = new SFSObject();
        SmartFoxConnection.Connection.Send(new ExtensionRequest("BPlayerBuzz", sfsObject));
    }
}
