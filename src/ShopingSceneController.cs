using UnityEngine;

/// <summary>
/// The shop panel; shopShow picks the tab it opens on.
/// </summary>
public class ShopingSceneController : MonoBehaviour
{
    public static int shopShow;
}
