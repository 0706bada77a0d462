/*
 * Pushes Tai Xiu server messages onto a fresh table and checks what the manager shows: the player
 * list, the betting countdown, chips on bet areas with their totals, cancelled bets, the round
 * reset and the win/lose panel. Each test opens its own table with Table() and uses Engine.Run
 * where a countdown has to tick.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaiXiuTests : TableTest
{
    GameTaiXiuManager Table() { return Table<GameTaiXiuManager>(7, me); }

    /// <summary>
    /// Builds the 16-entry dice-sum totals with only index 2 set, so Sums(5000) gives 0, 0, 5000
    /// and zeros to the end, matching the txtSumBetDice[2] check.
    /// </summary>
    static long[] Sums(long third) { return Enumerable.Range(0, 16).Select(i => i == 2 ? third : 0L).ToArray(); }

    /// <summary>
    /// Counts chips as the Text objects whose direct parent is the bet area's transform, so a label
    /// nested deeper is not counted.
    /// </summary>
    static int Chips(GameTaiXiuManager game, int type)
    {
        return Engine.FindAll<Text>().Count(t => t.transform.parent == game.betAreas[type]);
    }

    [Fact]
    public void PlayersComeAndGoAndMyLeaveGoesToTheRoomStep()
    {
        GameTaiXiuManager game = Table();
        Push("PlayerJoinRoom", "IdUser", new[] { "a", "b", me });
        Assert.Equal(new[] { me, "a", "b" }, game.ListPlayer.Keys);
        Push("PlayerLeaveRoom", "IdUser", "a");
        Assert.Equal(new[] { me, "b" }, game.ListPlayer.Keys);
        Push("PlayerLeaveRoom", "IdUser", me);
        Until(() => Engine.CurrentScene == "ConnectRoom");
    }

    [Fact]
    public void TheBettingWindowAndItsTimer()
    {
        GameTaiXiuManager game = Table();
        Push("TaiXiuTimeTable", "Time", 20, "MaxTimeCurrent", 30, "GameState", 0);
        Assert.Equal("Hãy đặt cược", game.textWarningBet.text);
        Assert.Equal(GameState.Idle, game.GameTXState);
        // The ring's fill is Time over MaxTimeCurrent: 20 of 30 is about 0.667, compared to three
        // places.
        Assert.Equal(20f / 30, game.imgCircleTime.fillAmount, 3);
        // Running just past two seconds lets the countdown tick twice, from 20 to 18, and the fill
        // follows to 18/30.
        Engine.Run(2.05f);
        Assert.Equal("18", game.txtTime.text);
        Assert.Equal(18f / 30, game.imgCircleTime.fillAmount, 3);
        Push("TaiXiuTimeTable", "Time", 10, "MaxTimeCurrent", 10, "GameState", 1);
        Assert.Equal("Đặt cược sau...", game.textWarningBet.text);
        Assert.Equal(GameState.Started, game.GameTXState);
    }

    [Fact]
    public void ABetPutsAChipOnItsAreaAndShowsTheTotals()
    {
        GameTaiXiuManager game = Table();
        // The totals on screen come from the message's own BetBig, BetSmall, BetSumDice and
        // PlayerSumAllBet, not from adding up chips, and are written with dots between thousands.
        Push("TaiXiuBetType", "BetSuccess", true, "IdUser", "a", "BetType", 4, "BetValue", 5000, "BetBig", 3000L, "BetSmall", 1000L,
            "BetSumDice", Sums(5000), "PlayerSumAllBet", 2000L);
        Assert.Equal(1, Chips(game, 4));
        Assert.Equal("5.000", game.betAreas[4].GetComponentInChildren<Text>().text);
        Assert.Equal("2.000", game.txtSumBetPlayer.text);
        Assert.Equal("3.000", game.txtSumBetBig.text);
        Assert.Equal("1.000", game.txtSumBetSmall.text);
        Assert.Equal("5.000", game.txtSumBetDice[2].text);

        // With BetSuccess false nothing changes: there is no second chip, and the big total stays
        // 3.000 although the message carries 9000.
        Push("TaiXiuBetType", "BetSuccess", false, "IdUser", "a", "BetType", 4, "BetValue", 9000, "BetBig", 9000L, "BetSmall", 9000L,
            "BetSumDice", Sums(9000), "PlayerSumAllBet", 9000L);
        Assert.Equal(1, Chips(game, 4));
        Assert.Equal("3.000", game.txtSumBetBig.text);
    }

    [Fact]
    public void CancelledBetsTakeThePlayersChipsOff()
    {
        GameTaiXiuManager game = Table();
        Push("TaiXiuBetType", "BetSuccess", true, "IdUser", "a", "BetType", 0, "BetValue", 1000, "BetBig", 1000L, "BetSmall", 0L,
            "BetSumDice", Sums(0), "PlayerSumAllBet", 1000L);
        Push("TaiXiuBetType", "BetSuccess", true, "IdUser", "b", "BetType", 0, "BetValue", 2000, "BetBig", 3000L, "BetSmall", 0L,
            "BetSumDice", Sums(0), "PlayerSumAllBet", 2000L);
        // Only a's chip is removed, so b's stays on area 0, and the totals again follow the
        // message.
        Push("TaiXiuDeleteAllBet", "IdUser", "a", "BetBig", 2000L, "BetSmall", 0L, "BetSumDice", Sums(0), "PlayerSumAllBet", 0L);
        Assert.Equal(1, Chips(game, 0));
        Assert.Equal("2.000", game.txtSumBetBig.text);
        Assert.Equal("0", game.txtSumBetPlayer.text);
    }

    [Fact]
    public void ANewRoundClearsTheTableAndTheDiceAreKept()
    {
        GameTaiXiuManager game = Table();
        Push("TaiXiuBetType", "BetSuccess", true, "IdUser", me, "BetType", 1, "BetValue", 1000, "BetBig", 0L, "BetSmall", 1000L,
            "BetSumDice", Sums(0), "PlayerSumAllBet", 1000L);
        Push("TaiXiuBetType", "BetSuccess", true, "IdUser", "a", "BetType", 1, "BetValue", 2000, "BetBig", 0L, "BetSmall", 3000L,
            "BetSumDice", Sums(0), "PlayerSumAllBet", 1000L);
        Push("PlayerLeaveRoom", "IdUser", "a");
        Push("TaiXiuTimeTable", "Time", 5, "MaxTimeCurrent", 30, "GameState", 1);
        Push("TaiXiuDiceResult", "DicesRandomResult", new[] { 1, 2, 6 });
        Assert.Equal(new[] { 1, 2, 6 }, game.DiceResult);
        // The reset empties bet area 1, even of the chip of a player who has left, zeroes the
        // small total, refills the ring and restarts the countdown from Time, so 1.05 seconds
        // later it reads 29.
        Push("TaiXiuResetGame", "Time", 30, "MaxTimeCurrent", 30);
        Assert.Equal(0, Chips(game, 1));
        Assert.Equal("0", game.txtSumBetSmall.text);
        Assert.Equal(1, game.imgCircleTime.fillAmount);
        Assert.Equal("Hãy đặt cược", game.textWarningBet.text);
        Engine.Run(1.05f);
        Assert.Equal("29", game.txtTime.text);
    }

    [Fact]
    public void WinningsAndMoneyReceivedAreShown()
    {
        GameTaiXiuManager game = Table();
        // Amounts are shown with a plus or a minus sign, and a new round hides both again.
        Push("TaiXiuPlayerWinLose", "WinMoney", 2000L, "LoseMoney", 500L);
        Assert.True(game.objWinLose.activeSelf);
        Assert.Equal("+2.000", game.txtWinMoney.text);
        Assert.Equal("-500", game.txtLoseMoney.text);
        Push("TaiXiuResetGame", "Time", 30, "MaxTimeCurrent", 30);
        Assert.False(game.txtWinMoney.gameObject.activeInHierarchy);
        Assert.False(game.txtLoseMoney.gameObject.activeInHierarchy);
        MoneyReceived();
    }
}
