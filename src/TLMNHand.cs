using System.Collections.Generic;
using Assets.Scripts.MultiGame.GameTLMN;

/// <summary>
/// Cards played together and the kind of hand they make. Numbers run 3 to 15, where 15 is the 2;
/// a straight, a Cut or a SuperCut holds no 2.
/// </summary>
public class TLMNHand
{
    List<TLMNCard> cards;
    TLMNHandType type;

    public TLMNHand() : this(new List<TLMNCard>())
    {
    }

    public TLMNHand(List<TLMNCard> cards)
    {
        this.cards = new List<TLMNCard>(cards);
        TLMNUtility.BubbleSort(this.cards);
        type = GetHandType();
    }

    public List<TLMNCard> Cards
    {
        get { return cards; }
    }

    public TLMNHandType Type
    {
        get { return type; }
    }

    public int CardCount()
    {
        return cards.Count;
    }

    /// <summary>
    /// The value of the highest card. A Cut, a FourOfAKind and a SuperCut rank above any single or
    /// pair, in that order, so that they can beat 2s.
    /// </summary>
    public int EvaluateHand()
    {
        if (cards.Count == 0)
        {
            return 0;
        }
        int highest = cards[cards.Count - 1].Value;
        switch (type)
        {
            case TLMNHandType.Cut:
                return 100 + highest;
            case TLMNHandType.FourOfAKind:
                return 200 + highest;
            case TLMNHandType.SuperCut:
                return 300 + highest;
            default:
                return highest;
        }
    }

    TLMNHandType GetHandType()
    {
        int count = cards.Count;
        if (count == 0)
        {
            return TLMNHandType.None;
        }
        if (SameNumber(0, count))
        {
            switch (count)
            {
                case 1: return TLMNHandType.Single;
                case 2: return TLMNHandType.Pair;
                case 3: return TLMNHandType.ThreeOfAKind;
                case 4: return TLMNHandType.FourOfAKind;
            }
        }
        if (cards[count - 1].Number == 15)
        {
            return TLMNHandType.None;
        }
        if (count >= 3 && Consecutive(1))
        {
            return TLMNHandType.Straight;
        }
        if ((count == 6 || count == 8) && Consecutive(2))
        {
            return count == 6 ? TLMNHandType.Cut : TLMNHandType.SuperCut;
        }
        return TLMNHandType.None;
    }

    bool SameNumber(int from, int count)
    {
        for (int i = from + 1; i < from + count; i++)
        {
            if (cards[i].Number != cards[from].Number)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Groups of the given size, each of one number, each number one above the last.
    /// </summary>
    bool Consecutive(int groupSize)
    {
        for (int i = 0; i < cards.Count; i += groupSize)
        {
            if (!SameNumber(i, groupSize) || (i > 0 && cards[i].Number != cards[i - groupSize].Number + 1))
            {
                return false;
            }
        }
        return true;
    }
}
