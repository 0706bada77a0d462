/*
 * Drives the Catte table screen end to end. Each test reaches a table through the shared helpers:
 * Created hosts with another player at seat 1, and Joined sits me at order 1 in the other player's
 * room. Server messages are fed in with Push, each delivered on the next engine step, and the test
 * then reads what the UI shows or what the client sent through Sent. Started builds on Created
 * with a start, a deal and a first turn, so tests that need cards in hand call it. Engine.Run
 * advances timers and animations before later states are checked. A second class checks the
 * CatteUtility rules without any table.
 */
using System.Linq;
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CatteTests : TableTest
{
    GameCatte Created() { return WithOther<GameCatte>(6); }

    GameCatte Joined() { return Joined<GameCatte>(6); }

    /// <summary>A round for seats 0 and 1; my cards are 9s to Ks of suit 2 and the 2 of suit 0.</summary>
    GameCatte Started()
    {
        GameCatte game = Created();
        // My order is 0 as host, so OrderFirstGo 0 puts me first. The six ids become my hand in
        // this order, so later tests index into it: index 0 is id 34 and index 5 is id 4.
        Push("BPlayerStartGame", "Success", true, "CatteOrderFirstGo", 0, "IdCard", new[] { 34, 38, 42, 46, 50, 4 }, "Order", new[] { 0, 1 });
        Push("CatteDealCard");
        // Round 1 with OrderPlayer 0 gives me the first turn, which is why Hit is active right
        // after Started.
        Push("CattePlayerFirst", "CatteRound", 1, "OrderPlayer", 0);
        return game;
    }

    /// <summary>
    /// Ready and start failures both write to this one text, so tests read the latest alert from
    /// it.
    /// </summary>
    static string Alert(GameCatte game) { return game.catteAlertController.txtAlert.text; }

    [Fact]
    public void APlayerJoiningFillsTheSeat()
    {
        GameCatte game = Created();
        // The joiner at order 1 lands on slot 1, beside my slot 0.
        Assert.Equal(otherName, game.objPlayers[1].txtUserName.text);
        Assert.True(game.objPlayers[1].objUI.activeSelf);
        Assert.False(Shown(game.objLocks));
        // Before any ready or start, no seat shows a timer, ready mark or result.
        Assert.All(game.objPlayers, p => Assert.False(Shown(p.imgTime, p.objReady, p.objResult)));
        Assert.False(Shown(game.objPlayers[2].imgAvatar, game.objPlayers[2].objHost));
    }

    [Fact]
    public void ARoomJoinedDuringARoundShowsEachNameOnItsSeatAndNoReady()
    {
        string third = UniqueName("t");
        string thirdId = NewPlayer(third);
        GameCatte game = Table<GameCatte>(6, me, Sfs("IsCreate", false, "OrderPlayer", 2, "Host", 0, "IdUser", new[] { other, me, thirdId },
            "Order", new[] { 0, 2, 4 }, "PlayerState", new[] { false, false, false }, "IndexLock", new int[0], "Money", 1000L, "Time", 15, "isStartGame", true));
        Assert.Equal(new[] { myName, third, otherName }, new[] { 0, 2, 3 }.Select(i => game.objPlayers[i].txtUserName.text));
        Assert.False(game.btnReady.activeSelf);
    }

    [Fact]
    public void ReadyShowsTheMarkOrTheMoneyAlert()
    {
        GameCatte game = Joined();
        game.OnClickReady();
        // The request carries my order 1 from the Joined room, not my on-screen slot.
        Assert.Equal(1, Sent("BPlayerReady").GetInt("OrderPlayer"));
        Push("BPlayerReady", "OrderPlayer", 1, "Success", true, "PlayerState", true);
        // A reply for order 1 marks slot 0, because my own seat is drawn at slot 0.
        Assert.True(game.objPlayers[0].objReady.activeSelf);
        Push("BPlayerReady", "OrderPlayer", 1, "Success", false);
        Assert.Equal("Bạn không đủ tiền chơi bàn này!", Alert(game));
    }

    [Fact]
    public void StartingDealsMyCardsToTheSeatsInTheRoundOrSaysWhyNot()
    {
        GameCatte game = Created();
        game.OnClickStart();
        Assert.NotNull(Sent("BPlayerStartGame"));
        // AlertContent 0 and 1 select two different alerts, each checked against the same text in
        // turn.
        Push("BPlayerStartGame", "Success", false, "AlertContent", 0);
        Assert.Equal("Đối thủ chưa sẵn sàng!", Alert(game));
        Push("BPlayerStartGame", "Success", false, "AlertContent", 1);
        Assert.Equal("Bạn không đủ tiền chơi bàn này!", Alert(game));

        // Started runs the whole Created path again, giving a fresh table for the successful
        // start.
        game = Started();
        Assert.Equal(new[] { 34, 38, 42, 46, 50, 4 }, game.objPlayers[0].CardInHands.Select(c => c.Id));
        // A card's sprite name is its id plus one, so id 34 shows as Deck/35.
        Assert.Equal("Deck/35", game.objPlayers[0].CardInHands[0].GetComponent<Image>().sprite.name);
        Assert.True(game.objPlayers[1].live);
        Assert.Equal(GameState.Started, GameCatte.gameState);
    }

    [Fact]
    public void TheDealSendsABackToEachSeat()
    {
        GameCatte game = Started();
        Assert.True(game.objDeck.activeSelf);
        // Right after the deal, one back sits under seat 1's transform; after 1.2 s of engine time
        // none remain there.
        Assert.Equal(1, Backs(game.objPlayers[1]));
        Engine.Run(1.2f);
        Assert.Equal(0, Backs(game.objPlayers[1]));
    }

    static int Backs(CattePlayer player)
    {
        // Counts every CatteCard in the scene whose direct parent is the seat's transform.
        return Engine.FindAll<CatteCard>().Count(c => c.transform.parent == player.transform);
    }

    [Fact]
    public void TurnsMoveWithTheSeatsTimer()
    {
        GameCatte game = Started();
        Assert.True(game.btnHit.activeSelf);
        Assert.Equal("1", game.imgRound.transform.GetComponentInChildren<Text>().text);
        Push("CatteNextPlayer", "OrderPlayer", 1);
        Assert.False(game.btnHit.activeSelf);
        Engine.Run(1.5f);
        // The timer fill drains as the turn runs, so 1.5 s in it sits in this band near 0.9.
        Assert.InRange(game.objPlayers[1].imgTime.fillAmount, 0.85f, 0.95f);
        Assert.False(game.objPlayers[0].imgTime.gameObject.activeSelf);
        // When a new round gives me the turn in round 5, Show is offered.
        Push("CatteBeginRound", "OrderPlayer", 0, "CatteRound", 5);
        Assert.True(game.btnShow.activeSelf);
    }

    [Fact]
    public void ACardIsFaceUpWhenItBeatsTheRoundAndFaceDownOtherwise()
    {
        GameCatte game = Started();
        CatteCard card = game.objPlayers[0].CardInHands[0];
        float y = card.transform.localPosition.y;
        // Selecting a card lifts it by 20 local units.
        card.OnClick();
        Assert.Equal(y + 20, card.transform.localPosition.y);
        game.objPlayers[0].CardInHands[1].OnClick();
        // With two cards selected, Hit sends nothing.
        game.OnClickHit();
        Assert.Null(Sent("CatteHitCard"));
        // Clicking the second card again deselects it, leaving only id 34, which Hit then sends
        // with my order 0.
        game.objPlayers[0].CardInHands[1].OnClick();
        game.OnClickHit();
        Assert.Equal(34, Sent("CatteHitCard").GetInt("IdCard"));
        Assert.Equal(0, Sent("CatteHitCard").GetInt("OrderPlayer"));
        // The server's echo of my hit moves the card from the hand to the played row, leaving 5 of
        // 6.
        Push("CatteHitCard", "OrderPlayer", 0, "IdCard", 34);
        Assert.Equal(5, game.objPlayers[0].CardInHands.Count);
        Assert.Equal("Deck/35", game.objPlayers[0].CardHits[0].GetComponent<Image>().sprite.name);
        // As the test's name states, 51 does not beat the round and lies face down as "back",
        // while 46 does and shows as Deck/47.
        Push("CatteHitCard", "OrderPlayer", 1, "IdCard", 51);
        Assert.Equal("back", game.objPlayers[1].CardHits[0].GetComponent<Image>().sprite.name);
        Push("CatteHitCard", "OrderPlayer", 1, "IdCard", 46);
        Assert.Equal("Deck/47", game.objPlayers[1].CardHits[1].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AShowdownCardLiesBesideAHiddenOne()
    {
        GameCatte game = Started();
        game.objPlayers[0].CardInHands[5].OnClick();
        game.OnClickShow();
        Assert.Equal(4, Sent("CatteShowCard").GetInt("IdCard"));
        Assert.Equal(0, Sent("CatteShowCard").GetInt("OrderPlayer"));
        Push("CatteShowCard", "OrderPlayer", 1, "IdCard", 20);
        // Another seat's showdown card lies next to a hidden one, hide first and show second.
        Assert.Equal(new[] { "CardHide", "CardShow" }, game.objPlayers[1].CardCattes.Select(c => c.name));
        Assert.Equal("Deck/21", game.objPlayers[1].CardCattes[1].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheResultsShowTheWinnerAndTheMoney()
    {
        GameCatte game = Started();
        Push("CatteShowCard", "OrderPlayer", 0, "IdCard", 4);
        Push("CatteShowCard", "OrderPlayer", 1, "IdCard", 20);
        // Order, IdCard and Money are parallel arrays, and order 0 wins.
        Push("CatteResult", "Order", new[] { 0, 1 }, "IdCard", new[] { 50, 8 }, "Money", new[] { 970L, -1000L }, "CatteOrderPlayerWin", 0);
        Assert.Equal("Deck/51", game.objPlayers[0].CardCattes[0].GetComponent<Image>().sprite.name);
        // Only the winner's showdown card gets the strongest mark.
        Assert.True(game.objPlayers[0].CardCattes[0].objStrongest.activeSelf);
        Assert.False(game.objPlayers[1].CardCattes[0].objStrongest.activeSelf);
        Assert.Equal("Thắng", game.objPlayers[0].txtWinLose.text);
        Assert.Equal("-1000", game.objPlayers[1].txtMoneyWinLose.text);
        Engine.Run(5.5f);
        Assert.Empty(game.cardOnTables);
        Assert.False(Shown(game.objPlayers[1].txtMoneyWinLose));
        Assert.True(game.btnStart.activeSelf);

        // Each end message names its own winner, shown on that winner's seat.
        Push("CatteKillAll", "CatteOrderPlayerWin", 1, "Order", new[] { 0, 1 }, "Money", new[] { -500L, 485L });
        Assert.Equal("Thắng", game.objPlayers[1].txtWinLose.text);
        Push("CattePlayerWin", "CatteOrderPlayerWin", 0, "CatteMoneyAdd", 300L);
        Assert.Equal("+300", game.objPlayers[0].txtMoneyWinLose.text);
        Assert.False(game.objDeck.activeSelf);
        // CatteWinWhite pairs with Order, so order 1 gets value 3 and the sprite spWhites3, and
        // IdCard0 lays order 0's six cards out as played.
        Push("CattePlayerWinWhite", "CatteOrderPlayerWin", 1, "Order", new[] { 0, 1 }, "CatteWinWhite", new[] { 0, 3 }, "Money", new[] { -800L, 776L },
            "IdCard0", new[] { 0, 1, 2, 3, 4, 5 }, "IdCard1", new[] { 6, 7, 8, 9, 10, 11 });
        Assert.Equal("spWhites3", game.objPlayers[1].imgWhite.sprite.name);
        Assert.True(game.objPlayers[1].imgWhite.gameObject.activeSelf);
        Assert.Equal(6, game.objPlayers[0].CardHits.Count);
    }

    [Fact]
    public void LeavingAndOthersLeavingMoveTheHost()
    {
        // Leaving sends my id. The server's echo for my own order 1 then counts as a kick and
        // returns to the room step.
        Joined().OnClickLeave();
        Assert.Equal(me, Sent("PlayerLeaveRoom").GetUtfString("IdUser"));
        Push("CatteLeaveRoom", "OrderPlayer", 1, "Host", 0);
        Assert.True(GameConfig.isBeKick);
        Until(() => Engine.CurrentScene == "ConnectRoom");

        GameCatte game = Joined();
        Push("CatteLeaveRoom", "OrderPlayer", 0, "Host", 1);
        Assert.True(game.objPlayers[4].IsEmpty);
        Assert.False(Shown(game.objPlayers[4].txtUserName, game.objPlayers[4].txtUserMoney, game.objPlayers[4].imgAvatar));
        Assert.True(game.objPlayers[0].objHost.activeSelf);
        Assert.True(game.btnStart.activeSelf);
    }

    [Fact]
    public void BuzzChatSettingsMoneyAndInvites()
    {
        GameCatte game = Joined();
        game.OnClickBuzz();
        Assert.NotNull(Sent("BPlayerBuzz"));
        Push("BPlayerBuzz");
        Assert.True(game.catteAlertController.effectBuzz.activeSelf);
        // ChatType 0 and 1 select an emotion or a stock text by number, and type 2 carries plain
        // text. Order 0 shows on slot 4 here.
        Push("PlayerChatting", "ChatType", 0, "Order", 0, "ChatContent", 1);
        Assert.Equal("Chat/Emotion/1", game.objPlayers[4].chatEmotion.sprite.name);
        Push("PlayerChatting", "ChatType", 1, "Order", 0, "ChatContent", 2);
        Assert.Equal("Chat/SimpleText/2", game.objPlayers[4].chatSimpleMessage.sprite.name);
        Push("PlayerChatting", "ChatType", 2, "Order", 0, "ChatContent", "hi");
        Assert.Equal("hi", game.objPlayers[4].chatMessage.text);
        // Lock index 4 lights objLocks[3], and the stake is grouped with dots as 3.000.
        Push("SettingRoom", "IndexLock", new[] { 4 }, "Time", 15, "Money", 3000L);
        Assert.Equal("Chủ phòng thay đổi tiền cược 3.000!", Alert(game));
        Assert.True(game.objLocks[3].activeSelf);
        Assert.Equal("3.000", game.txtMoneyRoom.text);
        MoneyReceived();
        Invites(game.prefabInviteJoinRoom);
    }
}

/// <summary>The Catte rules: which card beats the one to follow, and the seats.</summary>
public class CatteUtilityTests
{
    static CatteCard Card(int number, int suit) { return new CatteCard(new Card { Number = number, Suite = suit }); }

    [Theory]
    [InlineData(9, 2, 12, 2, true)]
    [InlineData(9, 2, 13, 1, false)]
    [InlineData(9, 2, 9, 2, false)]
    [InlineData(9, 2, 5, 2, false)]
    public void OnlyAHigherCardOfTheSameSuitIsStronger(int number, int suit, int newNumber, int newSuit, bool stronger)
    {
        // A card is stronger only when it shares the suit and is higher: 12 beats 9 in suit 2, but
        // a 13 of suit 1, an equal 9 or a lower 5 do not.
        Assert.Equal(stronger, CatteUtility.CheckStronger(Card(number, suit), Card(newNumber, newSuit)));
    }

    [Theory]
    [InlineData(3, 1, 3)]
    [InlineData(4, 0, 1)]
    [InlineData(2, 2, 0)]
    public void ASeatIsCountedFromMine(int mine, int yours, int slot)
    {
        // An order equal to mine gives slot 0, the seat drawn for me.
        Assert.Equal(slot, CatteUtility.ParseOrderByMe(mine, yours));
    }
}
