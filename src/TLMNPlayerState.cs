namespace Assets.Scripts.MultiGame.GameTLMN
{
    /// <summary>
    /// A seat's player: in the round, or watching it.
    /// </summary>
    public enum TLMNPlayerState
    {
        None,
        Viewer
    }
}
