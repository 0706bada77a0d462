/*
 * Xunit checks of how TLMNHand types and values a set of cards, and of TLMNPlayer.IsHandLegal,
 * with hands built from card ids by the Hand helper. IsHandLegal takes the hand on the table first
 * and the hand to play second. In the cases shown, a single 2 falls to a three-pair cut or to four
 * of a kind, and a pair of 2s falls to four of a kind but not to a three-pair cut.
 */
using System.Linq;
using Assets.Scripts.MultiGame.GameTLMN;
using Xunit;

/// <summary>The TLMN hands and when one may be played on another.</summary>
public class TLMNHandTests
{
    /// <summary>Cards by id as the deck makes them: number id / 4 + 3 (15 is the 2), suit id % 4 + 1.</summary>
    static TLMNHand Hand(params int[] ids)
    {
        return new TLMNHand(ids.Select(id =>
        {
            var card = new TLMNCard();
            // For example, id 8 gives number 5 and suit 1, and id 51 gives number 15, the 2, with
            // suit 4.
            card.Create(id, id / 4 + 3, id % 4 + 1, null);
            return card;
        }).ToList());
    }

    [Theory]
    [InlineData(TLMNHandType.None)]
    [InlineData(TLMNHandType.Single, 7)]
    [InlineData(TLMNHandType.Pair, 8, 9)]
    [InlineData(TLMNHandType.None, 8, 12)]
    [InlineData(TLMNHandType.ThreeOfAKind, 8, 9, 10)]
    [InlineData(TLMNHandType.FourOfAKind, 48, 49, 50, 51)]
    [InlineData(TLMNHandType.Straight, 8, 0, 4)]
    [InlineData(TLMNHandType.None, 40, 44, 48)]
    [InlineData(TLMNHandType.None, 0, 4, 12)]
    [InlineData(TLMNHandType.Cut, 0, 1, 4, 5, 8, 9)]
    [InlineData(TLMNHandType.SuperCut, 0, 1, 4, 5, 8, 9, 12, 13)]
    [InlineData(TLMNHandType.None, 0, 1, 4, 5, 12, 13)]
    public void TheCardsMakeTheirKindOfHandInAnyOrder(TLMNHandType type, params int[] ids)
    {
        Assert.Equal(type, Hand(ids).Type);
    }

    [Fact]
    public void AHandIsValuedByItsHighestCard()
    {
        Assert.Equal(16, Hand(0).EvaluateHand());
        Assert.Equal(79, Hand(51).EvaluateHand());
        // Both are pairs of 5s; id 11 has suit 4, which tops both 9 and 10, so the first pair has
        // the higher top card and wins.
        Assert.True(Hand(8, 11).EvaluateHand() > Hand(9, 10).EvaluateHand());
        Assert.Equal(new[] { 0, 4, 8 }, Hand(8, 0, 4).Cards.Select(c => c.Id));
    }

    [Fact]
    public void AHandBeatsTheTableByTypeAndValueAndOnlyCutsAndFoursBeatTwos()
    {
        var player = new TLMNPlayer();
        Assert.True(player.IsHandLegal(new TLMNHand(), Hand(0)));
        Assert.True(player.IsHandLegal(Hand(8), Hand(9)));
        Assert.False(player.IsHandLegal(Hand(9), Hand(8)));
        Assert.False(player.IsHandLegal(Hand(8), Hand(12, 13)));
        Assert.True(player.IsHandLegal(Hand(51), Hand(0, 1, 4, 5, 8, 9)));
        Assert.True(player.IsHandLegal(Hand(51), Hand(4, 5, 6, 7)));
        // Four 4s beat a single 2 but not a single 10 (id 28).
        Assert.False(player.IsHandLegal(Hand(28), Hand(4, 5, 6, 7)));
        Assert.False(player.IsHandLegal(Hand(50, 51), Hand(0, 1, 4, 5, 8, 9)));
        Assert.True(player.IsHandLegal(Hand(50, 51), Hand(4, 5, 6, 7)));
        Assert.True(player.IsHandLegal(Hand(28, 29, 30, 31), Hand(0, 1, 4, 5, 8, 9, 12, 13)));
        Assert.False(player.IsHandLegal(Hand(28, 29, 30, 31), Hand(0, 1, 4, 5, 8, 9)));
    }
}
