/*
 * Two static vectors for Catte: a deck position and card scale.
 */
using UnityEngine;

public class CatteConstants
{
    public static Vector3 POSITION_DECK = new Vector3(0, 0.6f, 10);
    public static Vector3 SCALE_CARD = new Vector3(0.45f, 0.45f, 1);
}
