namespace Assets.Scripts.MultiGame.GameTLMN
{
    /// <summary>
    /// The kinds of hand. The name is sent to the server as TLMNPutHandType. A Cut is three pairs in
    /// a row, a SuperCut four.
    /// </summary>
    public enum TLMNHandType
    {
        None,
        Single,
        Pair,
        ThreeOfAKind,
        Straight,
        Cut,
        SuperCut,
        FourOfAKind
    }
}
