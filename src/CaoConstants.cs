/*
 * Shared layout and timing values for dealing and arranging cards: the deck's world position, the
 * local player's larger scale and spacing versus other seats', and tween durations in seconds.
 */
using UnityEngine;

public class CaoConstants : MonoBehaviour {

    public static Vector3 POSITION_DECK = new Vector3(0, 0.6f, 10);
    
    public static Vector3 MY_SCALE_CARD = new Vector3(1, 1, 1);
    public static Vector3 SCALE_CARD = new Vector3(0.45f, 0.45f, 1);
  
    public const float LOCAL_POSITON_CARD_IDLE = 0;
    public const float LOCAL_POSITON_CARD_READY = 20;

    public const float MY_SPACE_CARD = 110;
    public const float SPACE_CARD= 20;
   

    public const float TIME_CARD_DEAL = 0.01f;
    public const float TIME_CARD_MOVE_DEAL = 1f;
    public const float TIME_FLIP_CARD = 0.5f;
    
    public const float TIME_DEAL = 1f;
    public const float TIME_CARD_MOVE = 0.5f;
}
