/*
 * Deck position and two card scales: full size, and 0.45 in x and y.
 */
using UnityEngine;

public class PhomConstants
{
    public static Vector3 POSITION_DECK = new Vector3(0, 0.6f, 10);
    public static Vector3 MY_SCALE_CARD = new Vector3(1, 1, 1);
    public static Vector3 SCALE_CARD = new Vector3(0.45f, 0.45f, 1);
}
