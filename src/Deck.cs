using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 52 cards that card ids index, for the tables that send ids: number id / 4 + 1 (1 the ace,
/// 11 to 13 J, Q, K), suit id % 4, face "Deck/" + (id + 1).
/// </summary>
public class Deck
{
    public List<Card> Cards = new List<Card>();

    public Deck()
    {
        for (int id = 0; id < 52; id++)
        {
            Card card = new Card();
            card.Id = id;
            card.Number = id / 4 + 1;
            card.Suite = id % 4;
            card.Image = Resources.Load("Deck/" + (id + 1), typeof(Sprite)) as Sprite;
            Cards.Add(card);
        }
    }
}
