/*
 * Builds outgoing game messages. Each static method packs its arguments into a fresh SFSObject
 * under keys from SFCommandsMauBinh, then passes the object and a command name to
 * SmartFoxConnection.SendReadyMsg. Methods with nothing to report send an empty SFSObject, so only
 * the command name carries meaning. No state is kept between calls.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Core;
using Sfs2X.Logging;

class SendMessageSFS {
	public SendMessageSFS () {
		
	}

	public static void SendReady(int order, bool isReady) {
		SFSObject sfso = new SFSObject ();
		sfso.PutInt (SFCommandsMauBinh.Order, order);
		sfso.PutBool (SFCommandsMauBinh.isReady, isReady);
		SmartFoxConnection.SendReadyMsg (sfso, SFCommandsMauBinh.MAUBINH_READY);
	}

	public static void SendFinish(int[] _card,bool isFinish, int order) {
		SFSObject sfso = new SFSObject();
		// The hand is sent as an int array under the literal key "Card", and the flag under the
		// literal key "isFinish".
		sfso.PutIntArray ("Card", _card);
		sfso.PutBool ("isFinish", isFinish);
		sfso.PutInt (SFCommandsMauBinh.Order, order);
		SmartFoxConnection.SendReadyMsg (sfso, SFCommandsMauBinh.MAUBINH_FINISH);
	}

	public static void SendMoveCard(int[] _card,int order) {
		SFSObject sfso = new SFSObject();
		sfso.PutIntArray ("Card", _card);
		sfso.PutInt (SFCommandsMauBinh.Order, order);
		// Uses the same MAUBINH_FINISH command as SendFinish; the payload differs only in lacking
		// the isFinish flag.
		SmartFoxConnection.SendReadyMsg (sfso, SFCommandsMauBinh.MAUBINH_FINISH);
	}

	public static void SendPing() {
		SmartFoxConnection.SendReadyMsg (new SFSObject() ,SFCommandsMauBinh.Ping );
	}

	public static void SendSetting(long money, string password,int num) {
		SFSObject sfso = new SFSObject ();
		sfso.PutLong (SFCommandsMauBinh.Money, money);
		sfso.PutUtfString (SFCommandsMauBinh.Password, password);
		sfso.PutInt (SFCommandsMauBinh.MaxMember, num);
		SmartFoxConnection.SendReadyMsg (sfso, SFCommandsMauBinh.MAUBINH_SETTING);
	}

	public static void SendLeaveRoom() {
		SmartFoxConnection.SendReadyMsg (new SFSObject (), SFCommandsMauBinh.MAUBINH_LEAVE_ROOM);
	}

	public static void SendGetStateAllPlayer() {
		SmartFoxConnection.SendReadyMsg (new SFSObject (), SFCommandsMauBinh.MAUBINH_STATE_PLAYER);
	}

	public static void SendKickPlayer(int index ) {
		SFSObject sfso = new SFSObject ();
		sfso.PutInt (SFCommandsMauBinh.IndexKick, index);
		SmartFoxConnection.SendReadyMsg (sfso, SFCommandsMauBinh.MAUBINH_KICK);
	}

	public static void SendBuzz()
	{
		SFSObject sfso = new SFSObject ();
		// The command names here and in GetInforRoom are literal strings, not SFCommandsMauBinh
		// constants.
		SmartFoxConnection.SendReadyMsg (sfso, "BPlayerBuzz");
	}
	/**
	 * Thông tin bàn chơi
	 */
	public static void GetInforRoom() {
		SmartFoxConnection.SendReadyMsg (new SFSObject (), "GetInforRoom");
	}

}
