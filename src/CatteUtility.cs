/*
 * Static helpers for seat positions and card comparison.
 */
using UnityEngine;

public class CatteUtility : MonoBehaviour {

    public static int ParseOrderByMe(int myOrder, int yourOrder)
    {
        // Rotates seats so the local player is 0, e.g. myOrder 3, yourOrder 1 gives (1+5-3)%5 = 3.
        return (yourOrder + 5 - myOrder) % 5;
    }

    public static bool CheckStronger(CatteCard cardCurrent, CatteCard cardNew)
    {
        // Cards of different suits never count as stronger.
        if (cardCurrent.suite == cardNew.suite)
        {
            if (cardNew.number > cardCurrent.number)
            {
                return true;
            }
        }
        return false;
    }
}
