/*
 * Relays clicks on this object's collider to the game manager's final-card handler.
 */
using UnityEngine;

public class FinalCardClick : MonoBehaviour
{

    public GameXiPe gameManager;
    void OnMouseDown()
    {
        gameManager.OnClickShowFinalCard();
    }
}
