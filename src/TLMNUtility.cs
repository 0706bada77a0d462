/*
 * Static TLMN helpers: an in-place ascending sort of cards by Value, and a mapping from server
 * seat order to local seat index.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public class TLMNUtility 
{
	#region public static void BubbleSort (List<TLMNCard> cards)
	public static void BubbleSort (List<TLMNCard> cards)
	{
		for (int i = 0; i < cards.Count - 1; i++) {
			for (int j = i + 1; j < cards.Count; j++) {
				if (cards [j].Value < cards [i].Value) {
					Swap (i, j, cards);
				}

			}
		}
	}
	#endregion

	#region public static void Swap (int i, int j, List<TLMNCard> cards)
	public static void Swap (int i, int j, List<TLMNCard> cards)
	{
		TLMNCard temp = cards [i];
		cards [i] = cards [j];
		cards [j] = temp;
	}
	#endregion

	public static int GetTrueOrder (int order)
	{
		// Rotates seats so the local Order maps to 0, e.g. order 1 seen by Order 3 gives 2.
		return (4 + order - GameTLMN.instance.Order) % 4;
	}
}
