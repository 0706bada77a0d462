using System.Collections.Generic;

/// <summary>
/// The Phom meld searches over the cards of a hand.
/// </summary>
public class PhomUtility
{
    /// <summary>
    /// Every phom that the card makes with cards of the hand, the smallest first.
    /// </summary>
    public static List<PhomHand> GetHandCatch(PhomCard card, List<PhomCard> cards)
    {
        List<PhomHand> hands = new List<PhomHand>();
        List<PhomCard> sameNumber = cards.FindAll(c => c.number == card.number && c.id != card.id);
        for (int i = 0; i < sameNumber.Count; i++)
        {
            for (int j = i + 1; j < sameNumber.Count; j++)
            {
                hands.Add(new PhomHand(new List<PhomCard> { card, sameNumber[i], sameNumber[j] }));
            }
        }
        if (sameNumber.Count == 3)
        {
            hands.Add(new PhomHand(new List<PhomCard> { card, sameNumber[0], sameNumber[1], sameNumber[2] }));
        }
        // The run of the card's suit through its number: the cards below it, then above it.
        List<PhomCard> below = new List<PhomCard>();
        List<PhomCard> above = new List<PhomCard>();
        for (PhomCard next = Find(cards, card.number - 1, card.suite); next != null; next = Find(cards, next.number - 1, card.suite))
        {
            below.Add(next);
        }
        for (PhomCard next = Find(cards, card.number + 1, card.suite); next != null; next = Find(cards, next.number + 1, card.suite))
        {
            above.Add(next);
        }
        for (int length = 3; length <= below.Count + above.Count + 1; length++)
        {
            for (int low = System.Math.Min(below.Count, length - 1); low >= 0 && length - 1 - low <= above.Count; low--)
            {
                List<PhomCard> run = new List<PhomCard> { card };
                run.AddRange(below.GetRange(0, low));
                run.AddRange(above.GetRange(0, length - 1 - low));
                hands.Add(new PhomHand(run));
            }
        }
        return hands;
    }

    /// <summary>
    /// True when some of the cards make a phom.
    /// </summary>
    public static bool ExistPhom(List<PhomCard> cards)
    {
        foreach (PhomCard card in cards)
        {
            List<PhomCard> others = new List<PhomCard>(cards);
            others.Remove(card);
            if (GetHandCatch(card, others).Count > 0)
            {
                return true;
            }
        }
        return false;
    }

    static PhomCard Find(List<PhomCard> cards, int number, int suite)
    {
        return cards.Find(c => c.number == number && c.suite == suite);
    }
}
