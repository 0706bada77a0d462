/*
 * Gives static helpers for a five-seat Cao table: seat offsets relative to the local player, and
 * hand scoring where face cards count as ten.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CaoUtility {
    public CaoUtility() {
    }

    public static int ParseOrderByMe (int myOrder, int yourOrder){
    	// Adding 5 keeps the result non-negative. For example, myOrder 3 and yourOrder 1 gives
    	// (1+5-3)%5 = 3.
    	int orderByMe = (yourOrder + 5 - myOrder) % 5;
    	return orderByMe;
    }

    public static bool CheckBaCao(List<CaoCard> cards){
    	// Every card must be above 10, so an empty list also counts.
    	for (int i = 0; i < cards.Count; ++i)
        {
            if (cards[i].number < 11)
            {
                return false;
            }
        }
        return true;
    }

    public static int GetScore(List<CaoCard> cards){
        if (CheckBaCao(cards)){
            return 10;
        }
        else{
            int num = 0;
            
            for (int i = 0; i < cards.Count; ++i)
            {
                if (cards[i].number > 10)
                {
                    num += 10;
                }
                else
                {
                    num += cards[i].number;
                    
                }
            }
            // For example, 7, 9 and 12 give 7+9+10 = 26, which scores 6.
            int rs = num % 10;

            return rs;
        }
    }
}
