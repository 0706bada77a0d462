using System.Collections.Generic;

/// <summary>
/// A group of Phom cards. A phom (meld) is three or four cards of one number, or three or more
/// cards of one suit in a run of numbers, in whatever order the cards come.
/// </summary>
public class PhomHand
{
    public List<PhomCard> Cards;

    public PhomHand() : this(new List<PhomCard>())
    {
    }

    public PhomHand(List<PhomCard> cards)
    {
        Cards = new List<PhomCard>(cards);
    }

    public bool IsPhom()
    {
        if (Cards.Count < 3)
        {
            return false;
        }
        List<PhomCard> sorted = new List<PhomCard>(Cards);
        sorted.Sort((a, b) => a.number.CompareTo(b.number));
        bool sameNumber = true;
        bool run = true;
        for (int i = 1; i < sorted.Count; i++)
        {
            sameNumber &= sorted[i].number == sorted[0].number;
            run &= sorted[i].suite == sorted[0].suite && sorted[i].number == sorted[i - 1].number + 1;
        }
        return (sameNumber && Cards.Count <= 4) || run;
    }

    public bool ExistCardCatch()
    {
        return Cards.Exists(c => c.state == PhomCardState.Catch);
    }

    public bool IsExistInHand(PhomCard card)
    {
        return Cards.Exists(c => c.id == card.id);
    }

    /// <summary>
    /// True when every card of the other hand is in this one.
    /// </summary>
    public bool ContainHand(PhomHand hand)
    {
        return hand.Cards.TrueForAll(IsExistInHand);
    }

    /// <summary>
    /// The cards of this hand that the other hand holds too.
    /// </summary>
    public List<PhomCard> LikeHandByCard(PhomHand hand)
    {
        return Cards.FindAll(hand.IsExistInHand);
    }

    public PhomHand CloneHand()
    {
        return new PhomHand(Cards);
    }

    public void DeleteCardBy(int id)
    {
        Cards.RemoveAll(c => c.id == id);
    }

    public void SortById()
    {
        Cards.Sort((a, b) => a.id.CompareTo(b.id));
    }
}
