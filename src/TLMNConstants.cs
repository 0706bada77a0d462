/*
 * Holds the fixed numbers and strings that the TLMN game code shares: timing and layout values for
 * cards, numeric result codes, Vietnamese text for players, and string identifiers for settings,
 * room state and game events. Everything is a C# compile-time const, so each value is copied into
 * the code that uses it when that code is built.
 */
using UnityEngine;

public class TLMNConstants
{
    #region Constants

    public const float TIME_TO_DEAL_ONE_CARD = 0.2f;

    /// <summary>
    /// Distance in local units that a tapped card is raised when the card event handler selects it.
    /// Deselecting restores the saved original y rather than subtracting this value, so changing it
    /// changes only how far cards rise.
    /// </summary>
    public const float CARD_MOVE_UP_DISTANCE = 50;

    public const float CARD_WIDTH = 90;

    /// <summary>
    /// There are six distinct numeric result codes, numbered 1 to 6, and none is 0.
    /// TLMNPlayer.SetResult uses its int argument directly as an index into spriteResult, so if
    /// these codes are passed there, that list needs at least seven entries.
    /// </summary>
    public const int RESULT_FIRST = 1;

    public const int RESULT_SECOND = 2;

    public const int RESULT_THIRD = 3;

    public const int RESULT_FOURTH = 4;

    public const int RESULT_WIN = 5;

    public const int RESULT_LOSE = 6;

    public const string STARTED = "Started";

    /// <summary>
    /// BAN and THAY_DOI_TIEN_CUOC end with a space, so a table number or amount appended to them is
    /// already separated. Trimming that space would run the words together.
    /// </summary>
    public const string BAN = "Bàn ";

    public const string VIP = "VIP";

    public const string BINH_DAN = "Bình dân";

    public const string DAI_GIA = "Đại gia";

    public const string DOI_THU_CHUA_SAN_SANG = "Đối thủ chưa sẵn sàng.";

    public const string BAI_KHONG_HOP_LE = "Bài không hợp lệ.";

    public const string CHE_DO_CHOI_10S = "Chủ bàn vừa bật chế độ chơi nhanh 10s.";

    public const string CHE_DO_CHOI_15S = "Chủ bàn vừa bật chế độ chơi nhanh 15s.";

    public const string CHE_DO_CHOI_30S = "Chủ bàn vừa bật chế độ chơi 30s.";

    public const string THAY_DOI_TIEN_CUOC = "Chủ bàn vừa thay đổi tiền cược ";

    public const string THAY_DOI_SO_NGUOI_CHOI = "Chủ bàn vừa đặt lại số người chơi.";

    public const string KHONG_DU_TIEN_CHOI = "Bạn không đủ tiền chơi bàn này.";

    /// <summary>
    /// Identifiers for the sound, music and vibration toggles. Because they are plain strings, they
    /// match only by exact spelling and case.
    /// </summary>
    public const string ENABLE_SOUND = "EnableSound";

    public const string ENABLE_MUSIC = "EnableMusic";

    public const string ENABLE_VIBRATE = "EnableVibrate";

    /// <summary>
    /// In each identifier from here down, the value is the constant's name in PascalCase, such as
    /// TLMN_BO_READY giving "TLMNBoReady". A new entry should follow the same pattern.
    /// </summary>
    public const string TLMN_READY = "TLMNReady";

    public const string TLMN_BO_READY = "TLMNBoReady";

    public const string TLMN_START = "TLMNStart";

    public const string TLMN_DEAL = "TLMNDeal";

    public const string TLMN_CANT_DEAL = "TLMNCantDeal";

    public const string TLMN_PUT_HAND = "TLMNPutHand";

    public const string TLMN_FIRST_TURN = "TLMNFirstTurn";

    public const string TLMN_NEXT_TURN = "TLMNNextTurn";

    public const string TLMN_PASS = "TLMNPass";

    public const string TLMN_WIN = "TLMNWin";

    public const string TLMN_END = "TLMNEnd";

    public const string TLMN_JOIN_ROOM = "TLMNJoinRoom";

    public const string TLMN_LEAVE_ROOM = "TLMNLeaveRoom";

    public const string TLMN_LEAVE_ROOM_IDLE = "TLMNLeaveRoomIdle";

    public const string TLMN_LEAVE_ROOM_STARTED = "TLMNLeaveRoomStarted";

    public const string TLMN_SUPER_WIN = "TLMNSuperWin";

    public const string TLMN_COUNT_DOWN = "TLMNCountDown";

    public const string TLMN_RESULT_MONEY = "TLMNResultMoney";

    public const string TLMN_DIE = "TLMNDie";

    public const string TLMN_LOCK = "TLMNLock";

    /// <summary>
    /// ORDER, ORDER_PLAYER and IS_CREATE have no TLMN prefix in name or value, and neither does
    /// ENOUGH_MONEY further down.
    /// </summary>
    public const string ORDER = "Order";

    public const string ORDER_PLAYER = "OrderPlayer";

    public const string IS_CREATE = "IsCreate";

    public const string TLMN_PLAYER_DECK = "TLMNPlayerDeck";

    public const string TLMN_HAND = "TLMNHand";

    public const string TLMN_GO_FIRST_PLAYER = "TLMNGoFirstPlayer";

    public const string TLMN_NEXT_PLAYER = "TLMNNextPlayer";

    public const string TLMN_NEW_ROUND = "TLMNNewRound";

    public const string TLMN_RESULT = "TLMNResult";

    public const string TLMN_RESULT_LOSE = "TLMNResultLose";

    public const string TLMN_GO_FIRST_CARD = "TLMNGoFirstCard";

    public const string TLMN_SUPER_WIN_TYPE = "TLMNSuperWinType";

    public const string TLMN_PUT_HAND_TYPE = "TLMNPutHandType";

    public const string TLMN_TIME_TO_THINK = "TLMNTimeToThink";

    public const string TLMN_AUTO_PUT_THREE_SPADE = "TLMNAutoPutThreeSpade";

    public const string TLMN_MONEY = "TLMNMoney";

    public const string ENOUGH_MONEY = "EnoughMoney";

    public const string TLMN_HAS_DIE_PLAYER = "TLMNHasDiePlayer";

    public const string TLMN_DIE_GAME = "TLMNDieGame";
    #endregion
}
