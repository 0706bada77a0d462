/// <summary>
/// Where a Catte card is: in the hand, or played.
/// </summary>
public enum CatteCardState
{
    Idle,
    Hit
}
