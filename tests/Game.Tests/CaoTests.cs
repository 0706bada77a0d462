/*
 * Drives the Cao table screen with scripted server messages and engine time, then checks what each
 * seat shows, which buttons and alerts appear and what was sent. It also checks the Cao score and
 * seat rules directly. CaoTests builds a table in one of three states: created by me as host,
 * joined by me, or dealt after a start and a deal message. Seat slots are counted from my own
 * order, so the same order number lands on a different objPlayers entry in a created table than in
 * a joined one. CaoUtilityTests needs no engine and works on card numbers alone.
 */
using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CaoTests : TableTest
{
    GameCao Created() { return WithOther<GameCao>(4); }

    GameCao Joined() { return Joined<GameCao>(4); }

    /// <summary>
    /// Starts a round for orders 0 and 1 and deals. The tests read the hands only after these two
    /// seconds of engine time, when each of the two seats holds three cards.
    /// </summary>
    GameCao Dealt()
    {
        GameCao game = Created();
        Push("BPlayerStartGame", "Success", true, "Order", new[] { 0, 1 });
        Push("QuaviNixDealCard");
        Engine.Run(2);
        return game;
    }

    static string Alert(GameCao game) { return game.caoAlertController.txtAlert.text; }
    static CaoController Controller() { return Find<CaoController>(); }

    [Fact]
    public void APlayerJoiningFillsTheSeat()
    {
        GameCao game = Created();
        Assert.Equal(otherName, game.objPlayers[1].txtUserName.text);
        Assert.Equal("500.000", game.objPlayers[1].txtUserMoney.text);
        Assert.True(game.objPlayers[1].objUI.activeSelf);
        Assert.False(Shown(game.objLocks));
    }

    [Fact]
    public void ARoomJoinedDuringARoundShowsEachNameOnItsSeatNoReadyAndThatRoundsResult()
    {
        string third = UniqueName("t");
        string thirdId = NewPlayer(third);
        GameCao game = Table<GameCao>(4, me, Sfs("IsCreate", false, "OrderPlayer", 2, "Host", 0, "IdUser", new[] { other, me, thirdId },
            "Order", new[] { 0, 2, 4 }, "PlayerState", new[] { false, false, false }, "IndexLock", new int[0], "Money", 1000L, "Time", 15, "isStartGame", true));
        Assert.Equal(new[] { myName, third, otherName }, new[] { 0, 2, 3 }.Select(i => game.objPlayers[i].txtUserName.text));
        Assert.False(game.btnReady.activeSelf);
        // The result lists orders 0 and 4. So the win (CaoResult 1) belongs to slot 3 and the
        // −1000 to slot 2, and five seconds later the table is idle and Ready shows again.
        Push("CaoResult", "CaoResult", new[] { 1, 0 }, "CaoScore", new[] { 10, 6 }, "Order", new[] { 0, 4 }, "Money", new[] { 900L, -1000L },
            "IdCard0", new[] { 40, 44, 48 }, "IdCard1", new[] { 0, 4, 8 });
        Assert.Equal("spWin", game.objPlayers[3].objResult.sprite.name);
        Assert.Equal("-1000", game.objPlayers[2].txtMoneyWinLose.text);
        Engine.Run(5);
        Assert.Equal(GameState.Idle, GameCao.gameState);
        Assert.True(game.btnReady.activeSelf);
    }

    [Fact]
    public void ReadyShowsTheMarkOrTheMoneyAlert()
    {
        GameCao game = Joined();
        Controller().Ready();
        Assert.Equal(1, Sent("BPlayerReady").GetInt("OrderPlayer"));
        Push("BPlayerReady", "OrderPlayer", 1, "Success", true, "PlayerState", true);
        Assert.True(game.objPlayers[0].objReady.activeSelf);
        Push("BPlayerReady", "OrderPlayer", 1, "Success", false);
        Assert.Equal("Bạn không đủ tiền chơi bàn này!", Alert(game));
    }

    [Fact]
    public void StartingBeginsTheRoundForTheSeatsInOrderOrSaysWhyNot()
    {
        GameCao game = Created();
        Push("PlayerJoinRoom", "OrderPlayerJoin", 2, "IdPlayerJoin", NewPlayer(UniqueName("w")));
        // Only orders 0 and 1 start, so the player who joined at slot 2 is left out and greyed. In
        // a failed start, AlertContent 1 gives the money alert and 0 the opponent-not-ready alert.
        Controller().StartGame();
        Assert.NotNull(Sent("BPlayerStartGame"));
        Push("BPlayerStartGame", "Success", false, "AlertContent", 1);
        Assert.Equal("Bạn không đủ tiền chơi bàn này!", Alert(game));
        Push("BPlayerStartGame", "Success", false, "AlertContent", 0);
        Assert.Equal("Đối thủ chưa sẵn sàng!", Alert(game));
        Push("BPlayerStartGame", "Success", true, "Order", new[] { 0, 1 });
        Assert.Equal(GameState.Started, GameCao.gameState);
        Assert.Equal(Color.white, game.objPlayers[1].imgAvatar.color);
        Assert.Equal(Color.gray, game.objPlayers[2].imgAvatar.color);
        Assert.False(game.btnStart.activeSelf);
    }

    [Fact]
    public void TheDealSpreadsMyCardsAndFansTheOthers()
    {
        GameCao game = Dealt();
        List<CaoCard> mine = game.objPlayers[0].CardInHands;
        // My three cards sit 110 apart around the centre and are clickable. The other hand is
        // fanned by a rotation of 20, 0 and −20 under that seat's card-show object, and the table
        // holds six cards: two players times three.
        Assert.Equal(new float[] { -110, 0, 110 }, mine.Select(c => c.transform.localPosition.x));
        Assert.All(mine, c => Assert.True(c.GetComponent<Button>().enabled));
        List<CaoCard> theirs = game.objPlayers[1].CardInHands;
        Assert.Equal(new float[] { 20, 0, -20 }, theirs.Select(c => c.transform.localEulerAngles.z));
        Assert.All(theirs, c => Assert.Same(game.objPlayers[1].objCardShows.transform, c.transform.parent));
        Assert.Equal(6, game.cardOnTables.Count);
    }

    [Fact]
    public void ASeatLeavingDuringTheDealIsPassedOver()
    {
        GameCao game = Created();
        Push("PlayerJoinRoom", "OrderPlayerJoin", 2, "IdPlayerJoin", NewPlayer(UniqueName("w")));
        Push("BPlayerStartGame", "Success", true, "Order", new[] { 0, 1, 2 });
        Push("QuaviNixDealCard");
        Engine.Run(0.25f);
        // The seat at order 2 leaves a quarter second into the deal. The test checks that my hand
        // still ends up spread and that Flip All still appears.
        Push("CaoLeaveRoom", "OrderPlayer", 2, "Host", 0);
        Engine.Run(2);
        Assert.Equal(new float[] { -110, 0, 110 }, game.objPlayers[0].CardInHands.Select(c => c.transform.localPosition.x));
        Assert.True(game.btnFlipAll.activeSelf);
    }

    [Fact]
    public void FlippingOneCardAsksTheServerWhichShowsItsFace()
    {
        GameCao game = Dealt();
        // Flipping my third card sends its index 2 and my order 0, and the face is checked after
        // the reply and one second of engine time.
        game.objPlayers[0].CardInHands[2].ShowCard();
        Assert.Equal(2, Sent("CaoFlipCard").GetInt("Index"));
        Assert.Equal(0, Sent("CaoFlipCard").GetInt("OrderPlayer"));
        Push("CaoFlipCard", "Success", true, "OrderPlayer", 0, "Index", 2, "IdCard", 40);
        Engine.Run(1);
        // Card sprites are named by the card id plus one: id 40 shows Deck/41 and id 7 shows
        // Deck/8.
        Assert.Equal("Deck/41", game.objPlayers[0].CardInHands[2].GetComponent<Image>().sprite.name);
        // The other player's face is checked right after the reply, with no engine time run.
        Push("CaoFlipCard", "Success", true, "OrderPlayer", 1, "Index", 0, "IdCard", 7);
        Assert.Equal("Deck/8", game.objPlayers[1].CardInHands[0].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void FlippingAllShowsTheThreeFaces()
    {
        GameCao game = Dealt();
        Controller().FlipAllCard();
        Assert.Equal(0, Sent("CaoFlipAllCard").GetInt("OrderPlayer"));
        Push("CaoFlipAllCard", "Success", true, "OrderPlayer", 1, "IdCard", new[] { 0, 4, 8 });
        // Ids 0, 4 and 8 give Deck/1, Deck/5 and Deck/9 by the same id-plus-one rule.
        Assert.Equal(new[] { "Deck/1", "Deck/5", "Deck/9" }, game.objPlayers[1].CardInHands.Select(c => c.GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void TheResultShowsScoresAndMoneyThenResetsTheTable()
    {
        GameCao game = Dealt();
        Push("CaoResult", "CaoResult", new[] { 1, 0 }, "CaoScore", new[] { 10, 6 }, "Order", new[] { 0, 1 }, "Money", new[] { 900L, -1000L },
            "IdCard0", new[] { 40, 44, 48 }, "IdCard1", new[] { 0, 4, 8 });
        Engine.Run(1);
        // A score of 10 reads Ba Cào and other scores read as "N Điểm". Winnings get a plus sign
        // and no thousands dot, unlike the 500.000 seat money.
        Assert.Equal("Ba Cào", game.objPlayers[0].txtScore.text);
        Assert.Equal("6 Điểm", game.objPlayers[1].txtScore.text);
        Assert.Equal("+900", game.objPlayers[0].txtMoneyWinLose.text);
        Assert.Equal("-1000", game.objPlayers[1].txtMoneyWinLose.text);
        Assert.Equal("spWin", game.objPlayers[0].objResult.sprite.name);
        // Five seconds after the result the cards are gone, the score and money texts are hidden,
        // and Start is back for the host.
        Engine.Run(5);
        Assert.Empty(game.cardOnTables);
        Assert.False(Shown(game.objPlayers[0].txtMoneyWinLose, game.objPlayers[0].txtScore));
        Assert.True(game.btnStart.activeSelf);

        // The second round ends with CaoWin instead of CaoResult. It marks order 0 (slot 0) as the
        // winner, and three seconds later the names show again.
        Push("BPlayerStartGame", "Success", true, "Order", new[] { 0, 1 });
        Push("QuaviNixDealCard");
        Engine.Run(2);
        Push("CaoWin", "Money", 500L, "OrderPlayer", 0);
        Assert.Equal("spWin", game.objPlayers[0].objResult.sprite.name);
        Engine.Run(3);
        Assert.True(game.objPlayers[0].txtUserName.gameObject.activeInHierarchy);
    }

    [Fact]
    public void LeavingAsksDuringARoundAndOthersLeavingMoveTheHost()
    {
        GameCao game = Dealt();
        // During a round the exit box opens at scale one and no leave message is sent yet.
        Controller().ShowBoxExit();
        Assert.Equal(Vector3.one, Controller().boxLeaveRoom.transform.localScale);
        Assert.Null(Sent("PlayerLeaveRoom"));

        game = Joined();
        Push("CaoLeaveRoom", "OrderPlayer", 0, "Host", 1);
        Assert.True(game.objPlayers[4].IsEmpty);
        Assert.False(game.objPlayers[4].txtUserName.gameObject.activeInHierarchy);
        Assert.False(game.objPlayers[4].objHost.activeInHierarchy);
        Assert.True(game.objPlayers[0].objHost.activeSelf);
        Assert.True(game.btnStart.activeSelf);
        Controller().CloseBoxExit(true);
        Assert.Equal(me, Sent("PlayerLeaveRoom").GetUtfString("IdUser"));
        Until(() => Engine.CurrentScene == "ConnectRoom");

        game = Joined();
        // Order 1 is my own seat, so this leave counts as being kicked and returns to ConnectRoom.
        Push("CaoLeaveRoom", "OrderPlayer", 1, "Host", 0);
        Assert.True(GameConfig.isBeKick);
        Until(() => Engine.CurrentScene == "ConnectRoom");
    }

    [Fact]
    public void TheHostKicksAndAnyoneBefriends()
    {
        GameCao game = Created();
        Assert.False(Shown(Controller().boxInfoPlayer, Controller().btnKick, Controller().btnAddFriend));
        Controller().ShowBoxInfoPlayer(1);
        Engine.Run(1);
        Assert.Equal(otherName, game.prefabInviteJoinRoom.txtName.text);
        Assert.True(Shown(Controller().btnKick, Controller().btnAddFriend));
        Assert.True(Controller().btnKick.GetComponent<Button>().interactable);
        Controller().Kick();
        Assert.Equal(other, Sent("PlayerLeaveRoom").GetUtfString("IdUser"));
        Controller().AddFriend();
        Assert.Contains(other, Api.Friends[me]);
        Controller().DeleteFriend();
        Assert.DoesNotContain(other, Api.Friends[me]);
        game.prefabInviteJoinRoom.OnCloseBoxInfoInGame();
        Assert.False(Shown(game.prefabInviteJoinRoom.txtName, Controller().btnKick));
    }

    [Fact]
    public void BuzzChatSettingsMoneyAndInvites()
    {
        GameCao game = Joined();
        Controller().Buzz();
        Assert.NotNull(Sent("BPlayerBuzz"));
        Push("BPlayerBuzz");
        Assert.True(game.caoAlertController.effectBuzz.activeSelf);
        // Order 0 is slot 4 from my order 1. Chat type 0 shows an emotion sprite, type 1 a stock
        // text sprite and type 2 the free text itself.
        Push("PlayerChatting", "ChatType", 0, "Order", 0, "ChatContent", 1);
        Assert.Equal("Chat/Emotion/1", game.objPlayers[4].chatEmotion.sprite.name);
        Push("PlayerChatting", "ChatType", 1, "Order", 0, "ChatContent", 2);
        Assert.Equal("Chat/SimpleText/2", game.objPlayers[4].chatSimpleMessage.sprite.name);
        Push("PlayerChatting", "ChatType", 2, "Order", 0, "ChatContent", "hi");
        Assert.Equal("hi", game.objPlayers[4].chatMessage.text);

        Push("BPlayerReady", "OrderPlayer", 1, "Success", true, "PlayerState", true);
        // Lock index 3 maps to objLocks[2] from order 1, and the new bet of 2000 shows as 2.000.
        // The ready mark set just before is cleared.
        Push("SettingRoom", "IndexLock", new[] { 3 }, "Time", 20, "Money", 2000L);
        Assert.Equal("Chủ phòng thay đổi tiền cược 2.000!", Alert(game));
        Assert.True(game.objLocks[2].activeSelf);
        Assert.Equal("2.000", game.txtMoneyRoom.text);
        Assert.Equal(20, GameConfig.RoomTime);
        Assert.False(game.objPlayers[0].objReady.activeSelf);

        MoneyReceived();
        Invites(game.prefabInviteJoinRoom);
    }
}

/// <summary>The Cao score and seat rules.</summary>
public class CaoUtilityTests
{
    static List<CaoCard> Hand(params int[] numbers)
    {
        // Only Number is set on each card.
        return numbers.Select(n => new CaoCard(new Card { Number = n })).ToList();
    }

    [Theory]
    [InlineData(6, 1, 2, 3)]
    [InlineData(5, 7, 8, 12)]
    [InlineData(10, 11, 12, 13)]
    [InlineData(0, 10, 10, 10)]
    [InlineData(0, 0, 0, 0)]
    [InlineData(10)]
    public void AHandScoresItsSumModTenOrTenForThreeFaces(int score, params int[] numbers)
    {
        // 1+2+3 gives 6, and 7+8+12 gives 5 whether 12 adds 10 or 0. Three tens give 0 and are not
        // Ba Cào, which needs every card to be 11 or above; 11, 12 and 13 give 10. An empty hand
        // gives 10 and counts as Ba Cào, because All over no cards is true.
        Assert.Equal(score, CaoUtility.GetScore(Hand(numbers)));
        Assert.Equal(numbers.All(n => n >= 11), CaoUtility.CheckBaCao(Hand(numbers)));
    }

    [Theory]
    [InlineData(3, 1, 3)]
    [InlineData(0, 4, 4)]
    [InlineData(4, 0, 1)]
    [InlineData(2, 2, 0)]
    public void ASeatIsCountedFromMine(int mine, int yours, int slot)
    {
        // All four cases fit slot = (yours − mine) mod 5 on five seats. For example, 1 − 3 = −2
        // gives 3, and 0 − 4 = −4 gives 1.
        Assert.Equal(slot, CaoUtility.ParseOrderByMe(mine, yours));
    }
}
