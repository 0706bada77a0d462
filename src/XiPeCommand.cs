/*
 * Holds the string names of server commands and the keys inside their payloads. The response
 * handler writes the same strings as literals in its switch, so a changed value must be changed in
 * both places to keep matching.
 */
using UnityEngine;

public class XiPeCommand {
    public const string CMD_READY = "CMD_XiPeReady";
    public const string CMD_TO = "CMD_To";

    //data
    public const string XIPE_STARTGAME = "StartGameXiPe";
    public const string CMD_FIRST_TWO_CARD = "cmdFirstTwoCard";
    public const string CMD_DEAL_CARD = "cmdDealCard";
    public const string CMD_TURN_PLAYER = "cmdTurnPlayer";
    public const string XIPE_STATE = "XiPeState";
    public const string CMD_RESURT = "cmdResurt";
    public const string CMD_REPAY = "cmdRepay";
    public const string CMD_WIN = "cmdWin";

    //leave room
    public const string CMD_LEAVE_ROOM = "cmdLeaveRoom";

    //kick player
    public const string CMD_KICK = "cmdKick";

    public const string CMD_OPEN_CARD = "cmdOpenCard";

    /// <summary>
    /// These are payload field keys read from the data objects of the commands above, as opposed to
    /// command names.
    /// </summary>
    public const string isReady = "isReady";
    public const string firstTwoCard = "firstTwoCard";
    public const string isFirstTurn = "isFirstTurn";
    public const string indexCard = "indexCard";
    public const string idCard = "idCard";
    public const string money = "money";
    public const string OrdersOpenCard = "OrdersOpenCard";

    public const string typeTo = "typeTo";
    public const string moneyTo = "moneyTo";
    public const string moneyTheo = "moneyTheo";
    /// <summary>
    /// The key on the wire is the value string, which has no "s" after Player, unlike the
    /// constant's name; the response handler reads that same spelling.
    /// </summary>
    public const string moneyAllPlayersTo = "moneyAllPlayerTo";

    public const string isTo = "isTo";
    public const string isTheo = "isTheo";
}
