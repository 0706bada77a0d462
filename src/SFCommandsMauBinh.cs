/// <summary>
/// Holds string constants for server messaging. The upper group names commands, several of which
/// SendMessageSFS passes to SmartFoxConnection.SendReadyMsg. The lower group names values inside
/// SFSObject payloads.
/// </summary>
class SFCommandsMauBinh
{
	public const string MAUBINH_READY   				= "ReadyMauBinh";
	public const string MAUBINH_FINISH					= "FinishMauBinh";
	public const string MAUBINH_STATE  					= "StateMauBinh";
	public const string MAUBINH_StartGameMauBinh 		= "StartGameMauBinh";
	public const string MAUBINH_COMPLETE 				= "CompleteMauBinh";
	public const string MAUBINH_DISCONNECT				= "MauBinhDisconnect";
	public const string MAUBINH_QUICT 					= "MauBinhQuict";
	public const string PLAYER_STATE					= "PlayerState";
	public const string MAUBINH_TIMETHINK				= "MauBinh_TimeThink";
	public const string MAUBINH_SETTING					= "MauBinh_Setting";
	public const string SETTING_ROOM   					= "SettingRoom";
	public const string MAUBINH_LEAVE_ROOM				= "MauBinhLeaveRoom";
	public const string MAUBINH_STATE_PLAYER			= "MauBinhStatePlayer";
	public const string MAUBINH_KICK					= "MauBinhKick";
	public const string MAUBINH_ERRO					= "MauBinhErro";

	/// <summary>
	/// SendMessageSFS uses Order, isReady, Money, Password, MaxMember and IndexKick as payload
	/// keys, and Ping as a command name.
	/// </summary>
	public const string Time							= "Time";
	public const string Host							= "Host";
	public const string Order							= "Order";
	public const string isReady							= "isReady";
	public const string isFinishs						= "isFinishs";
	public const string Ping							= "Ping";
	public const string Money							= "Money";
	public const string Password						= "Password";
	public const string MaxMember						= "MaxMember";
	public const string INDEX_LOCK						= "IndexLock";
	public const string NumStartGame					= "NumStartGame";
	public const string StatePlayers					= "StatePlayers";
	public const string Spectator						= "Spectator";
	public const string IndexKick						= "IndexKick";

	public SFCommandsMauBinh()
	{
	}
}
