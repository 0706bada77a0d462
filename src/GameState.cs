/// <summary>
/// Where a table's round is.
/// </summary>
public enum GameState
{
    Idle,
    Started,
    End
}
