using UnityEngine;

/// <summary>
/// The table's chat box; it sends as the seat it is given.
/// </summary>
public class ChattingController : MonoBehaviour
{
    int orderPlayer;

    public void SetOrderPlayerToChat(int order)
    {
        orderPlayer = order;
    }
}
