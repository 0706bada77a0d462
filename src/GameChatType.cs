/// <summary>
/// The kinds of chat message: an emoticon, a quick text (both by number), or free text.
/// </summary>
public enum GameChatType
{
    CHAT_TYPE_EMOTION,
    CHAT_TYPE_GAME,
    CHAT_TYPE_TEXT
}
