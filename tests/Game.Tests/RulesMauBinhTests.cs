/*
 * Xunit checks of the static Mau Binh rules, fed 13-card hands built from integer ids by the Cards
 * helper. E1 is a hand that passes the foul check, E2 holds the same cards with the first two
 * groups of five swapped, and E3 is a third hand. Together they test row typing, the foul check,
 * row comparison, row scores, pairwise scoring and the win-all check.
 */
using System.Linq;
using Xunit;
using static RulesMauBinh;

/// <summary>The Mau Binh rules the table rests on: row types, special hands, the foul check and the score.</summary>
public class RulesMauBinhTests
{
    static readonly int[] E1 = { 32, 33, 34, 12, 13, 46, 47, 20, 25, 30, 1, 51, 6 };
    /// <summary>
    /// Swapping E1's first two groups of five is enough for CheckErr to report a foul.
    /// </summary>
    static readonly int[] E2 = { 46, 47, 20, 25, 30, 32, 33, 34, 12, 13, 1, 51, 6 };
    static readonly int[] E3 = { 39, 43, 44, 49, 2, 19, 18, 31, 29, 10, 27, 26, 40 };

    static CardMauBinh[] Cards(params int[] ids) { return ids.Select(i => new CardMauBinh(i)).ToArray(); }

    [Fact]
    public void RowsAndSpecialHandsAreTyped()
    {
        CardMauBinh[] e1 = Cards(E1);
        Assert.Equal(TypeLimbs.FULL_HOUSE, CheckLimbsCard(LimbsCard(e1, 1)));
        Assert.Equal(TypeLimbs.ONE_PAIR, CheckLimbsCard(LimbsCard(e1, 2)));
        Assert.Equal(TypeLimbs.HIGH_CARD, CheckLimbs3(LimbsCard(e1, 3)));
        Assert.Equal(TypeMauBinh.NO_MAU_BINH, CheckMauBinh(e1));
        Assert.Equal(1, NumAt(e1));
        Assert.Equal(TypeMauBinh.SIX_PAIRS, CheckMauBinh(Cards(0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 49)));
    }

    [Fact]
    public void AFouledHandIsAWeakerRowAboveAStrongerOne()
    {
        Assert.False(CheckErr(Cards(E1)));
        Assert.True(CheckErr(Cards(E2)));
    }

    [Fact]
    public void FourOfAKindRowsCompareByTheirSetNotTheKicker()
    {
        // Swapping the two rows turns the result from 2 into 1, so the value names the winning
        // side rather than a fixed position, and the fifth card does not decide it.
        Assert.Equal(2, CompareLimbs(Cards(16, 17, 18, 19, 48), Cards(32, 33, 34, 35, 4)));
        Assert.Equal(1, CompareLimbs(Cards(32, 33, 34, 35, 4), Cards(16, 17, 18, 19, 48)));
    }

    [Fact]
    public void StrongRowsScoreMoreChi()
    {
        Assert.Equal(9, CheckLimbsCardSpecial(Cards(0, 1, 2), 3));
        Assert.Equal(3, CheckLimbsCardSpecial(Cards(4, 5, 6), 3));
        // The score depends on the row as well as the cards: these same five cards give 1 in row 2
        // but 5 in row 1.
        Assert.Equal(1, CheckLimbsCardSpecial(Cards(4, 8, 12, 16, 20), 2));
        Assert.Equal(5, CheckLimbsCardSpecial(Cards(4, 8, 12, 16, 20), 1));
    }

    [Fact]
    public void ScoresAreTheSameWhicheverPlayerComesFirst()
    {
        // Scoring is zero-sum between the two hands: E1 against E2 gives 6, swapping them gives
        // -6, and a hand against itself gives 0.
        Assert.Equal(6, CompairPlayerCard(Cards(E1), Cards(E2)));
        Assert.Equal(-6, CompairPlayerCard(Cards(E2), Cards(E1)));
        Assert.Equal(-1, CompairPlayerCard(Cards(E1), Cards(E3)));
        Assert.Equal(6, CompairPlayerCard(Cards(0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 49), Cards(E1)));
        Assert.Equal(0, CompairPlayerCard(Cards(E2), Cards(E2)));
    }

    [Fact]
    public void WinningAllThreeRowsIsToldRowByRow()
    {
        // E1 wins every row against lower but does not win every row against E3, so only the first
        // call is true.
        CardMauBinh[] lower = Cards(8, 9, 21, 22, 40, 14, 28, 36, 41, 48, 10, 17, 27);
        Assert.True(isCheckWinAll(Cards(E1), lower));
        Assert.False(isCheckWinAll(lower, Cards(E1)));
        Assert.False(isCheckWinAll(Cards(E1), Cards(E3)));
    }
}
