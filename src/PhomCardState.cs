/// <summary>
/// Where a Phom card is: plain in the hand, eaten from another player, or played.
/// </summary>
public enum PhomCardState
{
    Idle,
    Catch,
    Hit
}
