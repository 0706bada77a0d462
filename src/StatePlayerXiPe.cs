/// <summary>
/// How far a XiPe seat is in the round's deal.
/// </summary>
public enum StatePlayerXiPe
{
    Spectator,
    FirstTwoCard,
    EndFirstTwoCard,
    EndCard
}
