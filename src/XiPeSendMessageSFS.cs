/*
 * Packs game actions (ready state, opening one of the first two cards, a typeTo choice, leaving,
 * kicking and opening a card) into SmartFox SFSObject payloads. Each one goes to
 * SmartFoxConnection.SendReadyMsg under its own command name. Every method builds a fresh object,
 * so calls share no state. The key names are case-sensitive and must match what the server reads.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

class XiPeSendMessageSFS
{
	public static void SendReady (int order, bool isReady)
	{
		SFSObject outData = new SFSObject ();
		outData.PutInt ("Order", order);
		// The seat goes under "Order" here, while the other commands use "OrderPlayer".
		outData.PutBool ("isReady", isReady);
		SmartFoxConnection.SendReadyMsg (outData, "CMD_XiPeReady");
	}
	public static void SendOpenTwoFirstCard (int _indexCard, int orderPlayer)
	{
		SFSObject outData = new SFSObject ();
		// One card index goes per call, under the key "firstTwoCard".
		outData.PutInt ("firstTwoCard", _indexCard);
		outData.PutInt ("OrderPlayer", orderPlayer);
		SmartFoxConnection.SendReadyMsg (outData, "cmdFirstTwoCard");
	}
	public static void SendTo (int _typeTo, int _orderPlayer)
	{
		SFSObject outData = new SFSObject ();
		outData.PutInt ("typeTo", _typeTo);
		outData.PutInt ("OrderPlayer", _orderPlayer);
		SmartFoxConnection.SendReadyMsg (outData, "CMD_To");
	}

	public static void SendLeaveRoom ()
	{
		SFSObject outData = new SFSObject ();
		// The payload is empty, so the command name alone identifies the request.
		SmartFoxConnection.SendReadyMsg (outData, "cmdLeaveRoom");
	}

	public static void SendKickPlayer (int _orderPlayer)
	{
		SFSObject outData = new SFSObject ();
		outData.PutInt ("OrderPlayer", _orderPlayer);

		SmartFoxConnection.SendReadyMsg (outData, "cmdKick");	
	}

	public static void SendOpenCard (int _indexCard)
	{
		SFSObject outData = new SFSObject ();
		// The sender's seat is read from the static GameXiPe.myOrder rather than passed in, so it
		// must be set before calling.
		outData.PutInt ("OrderPlayer", GameXiPe.myOrder);
		outData.PutInt ("indexCard", _indexCard);
		SmartFoxConnection.SendReadyMsg (outData, "cmdOpenCard");
	}

}
