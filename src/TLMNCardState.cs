namespace Assets.Scripts.MultiGame.GameTLMN
{
    /// <summary>
    /// Where a card is: in the hand, lifted to be played, or on the table.
    /// </summary>
    public enum TLMNCardState
    {
        Idle,
        OnHand,
        OnTable
    }
}
