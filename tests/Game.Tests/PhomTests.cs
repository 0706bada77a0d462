/*
 * Plays the Phom table through scripted server events, then checks the Phom rules directly on card
 * objects. Started builds the usual round: a two-player start with MyCards, the deal animation,
 * then the first turn handed to me. My hand, melds and discards are read through Me, and Raise
 * taps cards before a button sends them. PhomRuleTests needs no table: Card builds PhomCard
 * objects with the deck's number and suit, and the tests call PhomHand, PhomUtility and
 * PhomMyPlayer themselves.
 */
using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhomTests : TableTest
{
    // Aces 0, 1, 2; the run 5-6-7 of suit 0 (16, 20, 24); J, Q, K, K (40, 45, 50, 51).
    static readonly int[] MyCards = { 50, 0, 16, 45, 1, 20, 40, 2, 24, 51 };

    /// <summary>
    /// The other player takes order 1 and view slot 1, as the first test checks.
    /// </summary>
    GamePhom Created() { return WithOther<GamePhom>(2); }

    GamePhom Joined() { return Joined<GamePhom>(2); }

    /// <summary>A round of seats 0 and 1, dealt; I play first.</summary>
    GamePhom Started()
    {
        GamePhom game = Created();
        Push("PhomStart", "Success", true, "PhomOrderFirstGo", 0, "IdCard", MyCards, "Order", new[] { 0, 1 });
        Push("PhomDealCard");
        // The deal is animated; running 1.5 lets every card reach the hand before the turn starts.
        Engine.Run(1.5f);
        Push("PhomPlayerFirst", "PhomRound", 1, "OrderPlayer", 0, "PhomOrderPlayerPrev", -1);
        return game;
    }

    /// <summary>
    /// The cast gives access to hand-only members such as GetCardInHandBy, CanCatch and CanHit.
    /// </summary>
    static PhomMyPlayer Me(GamePhom game) { return (PhomMyPlayer)game.objPlayers[0]; }
    static int[] Ids(IEnumerable<PhomCard> cards) { return cards.Select(c => c.id).ToArray(); }
    static string Alert(GamePhom game) { return game.phomAlertController.txtAlert.text; }

    /// <summary>Taps these cards of my hand up.</summary>
    static void Raise(GamePhom game, params int[] ids)
    {
        // OnClick toggles a card, so tapping a raised card lowers it again; the discard test
        // relies on this.
        foreach (int id in ids) Me(game).GetCardInHandBy(id).OnClick();
    }

    [Fact]
    public void APlayerJoiningFillsTheSeat()
    {
        GamePhom game = Created();
        Assert.Equal(otherName, game.objPlayers[1].txtUserName.text);
        Assert.Same(game.objPlayers[1], game.GetPlayerInRoomBy(1));
        Assert.False(Shown(game.objLocks));
        Assert.All(game.objPlayers, p => Assert.False(Shown(p.imgTime, p.objReady, p.objResult)));
        Assert.False(Shown(game.objPlayers[2].imgAvatar, game.objPlayers[2].objHost));
    }

    [Fact]
    public void AJoinedRoomShowsEachNameOnItsSeat()
    {
        GamePhom game = Joined();
        Assert.Equal(myName, game.objPlayers[0].txtUserName.text);
        Assert.Equal(otherName, game.objPlayers[3].txtUserName.text);
    }

    [Fact]
    public void ReadyShowsTheMarkOrTheMoneyAlert()
    {
        GamePhom game = Joined();
        game.OnClickReady();
        Assert.Equal(1, Sent("PhomReady").GetInt("OrderPlayer"));
        Push("PhomReady", "OrderPlayer", 1, "Success", true, "PlayerState", true);
        Assert.True(game.objPlayers[0].objReady.activeSelf);
        Push("PhomReady", "OrderPlayer", 1, "Success", false);
        Assert.Equal("Bạn không đủ tiền chơi bàn này!", Alert(game));
    }

    [Fact]
    public void StartingMakesMyCardsAndTheDealShowsThemInOrder()
    {
        GamePhom game = Created();
        game.OnClickStart();
        Assert.NotNull(Sent("PhomStart"));
        // AlertContent picks the reason: 0 for an opponent not ready, 1 for too little money.
        Push("PhomStart", "Success", false, "AlertContent", 0);
        Assert.Equal("Đối thủ chưa sẵn sàng!", Alert(game));
        Push("PhomStart", "Success", false, "AlertContent", 1);
        Assert.Equal("Bạn không đủ tiền chơi bàn này!", Alert(game));

        Push("PhomStart", "Success", true, "PhomOrderFirstGo", 0, "IdCard", MyCards, "Order", new[] { 0, 1 });
        // The cards exist once the start arrives but stay hidden until the deal event runs.
        Assert.All(Me(game).CardInHands.Cards, c => Assert.False(c.gameObject.activeSelf));
        Assert.Equal(2, game.PlayerPlayings.Count);
        Push("PhomDealCard");
        Engine.Run(1.5f);
        // After the deal the hand is ordered by id, and the cards' x positions rise from left to
        // right.
        Assert.Equal(MyCards.OrderBy(i => i), Ids(Me(game).CardInHands.Cards));
        Assert.All(Me(game).CardInHands.Cards, c => Assert.True(c.gameObject.activeSelf));
        float[] x = Me(game).CardInHands.Cards.Select(c => c.transform.localPosition.x).ToArray();
        Assert.Equal(x.OrderBy(v => v), x);
    }

    [Fact]
    public void TurnsMoveWithTheRoundAndTheTimer()
    {
        GamePhom game = Started();
        Assert.Equal("1", game.imgRound.transform.GetComponentInChildren<Text>().text);
        Assert.True(game.objPlayers[0].imgTime.gameObject.activeSelf);
        Assert.True(game.btnHit.activeSelf);
        Push("PhomNextPlayer", "PhomRound", 2, "OrderPlayer", 1, "PhomOrderPlayerPrev", 0);
        Assert.Equal(0, game.OrderPlayerPrev);
        Assert.False(game.objPlayers[0].imgTime.gameObject.activeSelf);
        Push("PhomTimeDown", "OrderPlayer", 1, "TimeThink", 15);
        Engine.Run(1.5f);
        // With a think time of 15, 1.5 elapsed leaves 1 - 1.5/15 = 0.9 of the bar, checked with a
        // margin.
        Assert.InRange(game.objPlayers[1].imgTime.fillAmount, 0.85f, 0.95f);
        Assert.Equal("2", game.imgRound.transform.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void DrawingBringsTheCardToMyHandOrABackToTheOpponent()
    {
        GamePhom game = Started();
        // My turn after order 1's turn offers the draw button.
        Push("PhomNextPlayer", "PhomRound", 1, "OrderPlayer", 0, "PhomOrderPlayerPrev", 1);
        Assert.True(game.btnTake.activeSelf);
        game.OnClickTake();
        Assert.Equal(0, Sent("PhomTakeCard").GetInt("OrderPlayer"));
        Push("PhomTakeCard", "OrderPlayer", 0, "IdCard", 30);
        Assert.False(game.btnTake.activeSelf);
        Assert.Contains(30, Ids(Me(game).CardInHands.Cards));
        // Sprite names run one above the id, so card 30 shows Deck/31.
        Assert.Equal("Deck/31", Me(game).GetCardInHandBy(30).GetComponent<Image>().sprite.name);

        Push("PhomTakeCard", "OrderPlayer", 1, "IdCard", 31);
        // The opponent's drawn card appears as one card under their hand and is gone after 1.2.
        Assert.Single(Engine.FindAll<PhomCard>(), c => c.transform.parent == game.objPlayers[1].objCardInHands.transform);
        Engine.Run(1.2f);
        Assert.DoesNotContain(Engine.FindAll<PhomCard>(), c => c.transform.parent == game.objPlayers[1].objCardInHands.transform);
    }

    [Fact]
    public void EatingTakesTheLastDiscardIntoAPhomWithMoneyOnBothSides()
    {
        GamePhom game = Started();
        // By id / 4 + 1 and id % 4, card 3 is the ace of suit 3. My aces 0 and 1 make a set with
        // it, so eating sends those three ids.
        Push("PhomHitCard", "OrderPlayer", 1, "Success", true, "IdCard", 3);
        Push("PhomNextPlayer", "PhomRound", 1, "OrderPlayer", 0, "PhomOrderPlayerPrev", 1);
        PhomCard discard = game.objPlayers[1].CardHits.Cards.Last();
        Assert.Null(Me(game).CanCatch(new PhomCard(game.Deck.Cards[35])));
        game.OnClickCatch();
        Assert.Equal(new[] { 0, 1, 3 }, Sent("PhomCatchCard").GetIntArray("IdCard").OrderBy(i => i));
        Assert.Equal(0, Sent("PhomCatchCard").GetInt("OrderPlayer"));

        // Eating moves 100 from the eaten player: once the money animation runs, 500.000 becomes
        // 500.100 for me and 499.900 for them.
        Push("PhomCatchCard", "PhomOrderPlayerCatch", 0, "Success", true, "PhomOrderPlayerBeCatch", 1, "PhomMoneyAdd", 100L, "PhomMoneySub", 100L, "IdCard", new[] { 3, 0, 1 });
        Assert.Equal(PhomCardState.Catch, Me(game).GetCardInHandBy(3).state);
        Assert.False(game.btnTake.activeSelf);
        Assert.True(discard.objCatch.activeSelf);
        Assert.Empty(game.objPlayers[1].CardHits.Cards);
        Engine.Run(0.5f);
        Assert.Equal("500.100", game.objPlayers[0].txtUserMoney.text);
        Assert.Equal("499.900", game.objPlayers[1].txtUserMoney.text);
        // The eaten card now belongs to a meld and can no longer be discarded.
        Assert.False(Me(game).CanHit(3));

        Push("PhomCatchCard", "PhomOrderPlayerCatch", 0, "Success", false);
        Assert.Equal("Bạn không thể ăn lá bài này!", Alert(game));
    }

    [Fact]
    public void DiscardingMovesMyCardToTheDiscards()
    {
        GamePhom game = Started();
        PhomCard card = Me(game).GetCardInHandBy(40);
        float y = card.transform.localPosition.y;
        // Two raised cards block the discard. Tapping 45 again lowers it by the 20 it rose,
        // leaving only 40 to send.
        Raise(game, 40, 45);
        Assert.True(card.ready);
        Assert.Equal(y + 20, card.transform.localPosition.y);
        game.OnClickHit();
        Assert.Null(Sent("PhomHitCard"));
        Raise(game, 45);
        Assert.Equal(y, Me(game).GetCardInHandBy(45).transform.localPosition.y);
        game.OnClickHit();
        Assert.Equal(40, Sent("PhomHitCard").GetInt("IdCard"));
        Assert.Equal(0, Sent("PhomHitCard").GetInt("OrderPlayer"));
        Push("PhomHitCard", "OrderPlayer", 0, "Success", true, "IdCard", 40);
        Assert.DoesNotContain(40, Ids(Me(game).CardInHands.Cards));
        Assert.Equal(new[] { 40 }, Ids(Me(game).CardHits.Cards));
        // The discarded card is moved under my discard area, not only listed there.
        Assert.Same(Me(game).objCardHits.transform, Me(game).CardHits.Cards[0].transform.parent);
        Push("PhomHitCard", "OrderPlayer", 0, "Success", false);
        Assert.Equal("Bạn không thể đánh lá bài này!", Alert(game));
    }

    [Fact]
    public void MeldsAreRegisteredLaidDownAndAddedTo()
    {
        GamePhom game = Started();
        // 16, 20 and 40 are the 5, 6 and J of suit 0, which make no phom, so nothing is sent.
        // Lowering 40 and raising 24 makes the run 5-6-7.
        Raise(game, 16, 20, 40);
        game.OnClickCreatePhom();
        Assert.Null(Sent("PhomCreatePhom"));
        Raise(game, 40, 24);
        game.OnClickCreatePhom();
        Assert.Equal(new[] { 16, 20, 24 }, Sent("PhomCreatePhom").GetIntArray("IdCard"));
        Push("PhomCreatePhom", "OrderPlayer", 0, "Success", true, "IdCard", new[] { 16, 20, 24 });
        Assert.DoesNotContain(Me(game).CardInHands.Cards, c => c.ready);
        Assert.Equal(new[] { 16, 20, 24 }, Ids(Me(game).Phoms[0].Cards));
        // Registered meld cards stay in the hand, grayed, until the meld is laid down.
        Assert.Equal(Color.gray, Me(game).GetCardInHandBy(20).GetComponent<Image>().color);
        Push("PhomCreatePhom", "OrderPlayer", 0, "Success", false);
        Assert.Equal("Các lá bài này không tạo thành phỏm!", Alert(game));

        // Before any meld is laid down the send button sends nothing; after both players lay one
        // it sends my order.
        game.OnClickSendCard();
        Assert.Null(Sent("PhomSendCard"));
        game.OnClickShowPhom();
        Assert.Equal(0, Sent("PhomShowPhom").GetInt("OrderPlayer"));
        Push("PhomShowPhom", "OrderPlayer", 0, "Success", true, "PhomNPhom", 1, "IdCard0", new[] { 16, 20, 24 });
        Assert.DoesNotContain(20, Ids(Me(game).CardInHands.Cards));
        Assert.Equal(3, Me(game).objPhomCards[0].transform.childCount);
        Push("PhomShowPhom", "OrderPlayer", 1, "Success", true, "PhomNPhom", 1, "IdCard0", new[] { 28, 32, 36 });
        Assert.Equal(new[] { 28, 32, 36 }, Ids(game.objPlayers[1].Phoms[0].Cards));

        game.OnClickSendCard();
        Assert.Equal(0, Sent("PhomSendCard").GetInt("OrderPlayer"));
        // OrderPlayer names the sender. Card 12, the 4 of suit 0, extends my 5-6-7 run at its low
        // end.
        Push("PhomSendCard", "OrderPlayer", 1, "Success", true, "IdCard", new[] { 12 });
        Assert.Equal(new[] { 12, 16, 20, 24 }, Ids(Me(game).Phoms[0].Cards));
        Push("PhomSendCard", "OrderPlayer", 1, "Success", false);
        Assert.Equal("Bạn không thể gửi bài!", Alert(game));
        Push("PhomShowPhom", "OrderPlayer", 1, "Success", false);
        Assert.Equal("Bạn không thể hạ phỏm!", Alert(game));
    }

    [Fact]
    public void ASentCardGoesOnlyToTheFirstMeldItCompletes()
    {
        GamePhom game = Created();
        // A third player at order 2 lets one sent card fit two players' melds.
        Push("PlayerJoinRoom", "OrderPlayerJoin", 2, "IdPlayerJoin", NewPlayer(UniqueName("t")));
        Engine.Run(1);
        Push("PhomStart", "Success", true, "PhomOrderFirstGo", 0, "IdCard", MyCards, "Order", new[] { 0, 1, 2 });
        Push("PhomDealCard");
        Engine.Run(1.5f);
        Push("PhomShowPhom", "OrderPlayer", 0, "Success", true, "PhomNPhom", 1, "IdCard0", new[] { 16, 20, 24 });
        Push("PhomShowPhom", "OrderPlayer", 1, "Success", true, "PhomNPhom", 1, "IdCard0", new[] { 28, 32, 36 });
        Push("PhomShowPhom", "OrderPlayer", 2, "Success", true, "PhomNPhom", 2, "IdCard0", new[] { 41, 42, 43 }, "IdCard1", new[] { 13, 14, 15 });
        // Card 40, the J of suit 0, completes both player 1's run 8-9-10 of suit 0 and player 2's
        // set of jacks 41-43. Only the run, found first, takes it.
        Push("PhomSendCard", "OrderPlayer", 0, "Success", true, "IdCard", new[] { 40 });
        Assert.Equal(new[] { 28, 32, 36, 40 }, Ids(game.GetPlayerInRoomBy(1).Phoms[0].Cards));
        Assert.Equal(new[] { 41, 42, 43 }, Ids(game.GetPlayerInRoomBy(2).Phoms[0].Cards));
        // Card 12, the 4 of suit 0, fits both my 5-6-7 run and player 2's fours 13-15. Mine takes
        // it and the set stays at three.
        Push("PhomSendCard", "OrderPlayer", 1, "Success", true, "IdCard", new[] { 12 });
        Assert.Equal(new[] { 12, 16, 20, 24 }, Ids(Me(game).Phoms[0].Cards));
        Assert.Equal(new[] { 13, 14, 15 }, Ids(game.GetPlayerInRoomBy(2).Phoms[1].Cards));
    }

    [Fact]
    public void TheEndShowsBurntRanksScoresAndMoneyThenResets()
    {
        GamePhom game = Started();
        Push("PhomPlayerFire", "OrderPlayer", 1);
        Assert.Equal("spFire", game.objPlayers[1].objResult.sprite.name);
        // Leftover cards come in IdCard0, IdCard1 and so on by position in Order. Rank, score and
        // money follow the same positions, so IdCard0 lands under my remains.
        Push("PhomResult", "PhomAllFire", false, "Order", new[] { 0, 1 }, "Money", new[] { 100L, -100L }, "IdCard0", new[] { 40, 45 },
            "IdCard1", new[] { 5, 9 }, "PhomRank", new[] { 1, 2 }, "PhomScore", new[] { 23, 30 });
        Assert.Equal(GameState.End, GamePhom.gameState);
        Assert.Equal(new[] { 40, 45 }, Ids(Engine.FindAll<PhomCard>().Where(c => c.transform.parent == Me(game).objCardRemains.transform)));
        Assert.Equal(2, game.objPlayers[1].objCardRemains.transform.childCount);
        Assert.Equal("spRanks1", game.objPlayers[1].objResult.sprite.name);
        Assert.Equal("23", game.objPlayers[0].txtScore.text);
        Assert.Equal("+100", game.objPlayers[0].txtMoneyWinLose.text);
        Assert.Equal("Thua", game.objPlayers[1].txtWinLose.text);

        // When everyone is burnt, the player named by PhomOrderPlayerWin gets the win sprite and
        // the burnt player keeps the fire sprite.
        Push("PhomResult", "PhomAllFire", true, "Order", new[] { 0, 1 }, "Money", new[] { 200L, -200L }, "IdCard0", new int[0], "IdCard1", new int[0],
            "PhomOrderPlayerWin", 0);
        Assert.Equal("spWin", game.objPlayers[0].objResult.sprite.name);
        Assert.Equal("spFire", game.objPlayers[1].objResult.sprite.name);

        // ResetGame clears the table cards, brings back start, and hides each player's result and
        // money.
        Push("ResetGame");
        Assert.Empty(game.cardOnTables);
        Assert.True(game.btnStart.activeSelf);
        Assert.False(game.objPlayers[0].objResult.gameObject.activeSelf);
        Assert.False(game.objPlayers[0].txtMoneyWinLose.gameObject.activeInHierarchy);
    }

    [Fact]
    public void UAndWinningByDefault()
    {
        GamePhom game = Started();
        // Declaring U lays both melds at once. PhomIsDen marks order 1 with the Den sprite, and
        // money is shown per order.
        Push("PhomPlayerU", "OrderPlayer", 0, "PhomStateU", true, "PhomNPhom", 2, "IdCard0", new[] { 0, 1, 2 }, "IdCard1", new[] { 16, 20, 24 },
            "PhomIsDen", true, "PhomOrderPlayerDen", 1, "Money", new[] { 500L, -500L }, "Order", new[] { 0, 1 });
        Assert.Equal(2, Me(game).Phoms.Count);
        Assert.Equal("spU", game.objPlayers[0].objResult.sprite.name);
        Assert.Equal("spDen", game.objPlayers[1].objResult.sprite.name);
        Assert.Equal("+500", game.objPlayers[0].txtMoneyWinLose.text);
        Push("PhomPlayerWin", "PhomOrderPlayerWin", 1, "PhomMoneyAdd", 300L);
        Assert.Equal("spWin", game.objPlayers[1].objResult.sprite.name);
        // A default win also hides the deck.
        Assert.False(game.objDeck.activeSelf);
    }

    [Fact]
    public void LeavingAndOthersLeavingMoveTheHost()
    {
        Joined().OnClickLeave();
        Assert.Equal(me, Sent("PlayerLeaveRoom").GetUtfString("IdUser"));
        Push("PhomLeaveRoom", "OrderPlayer", 1, "Host", 0, "PhomOrderPlayerPrev", 0);
        Assert.True(GameConfig.isBeKick);
        Until(() => Engine.CurrentScene == "ConnectRoom");

        GamePhom game = Joined();
        // When the host, order 0 on slot 3, leaves naming me host, the slot empties, order 0 finds
        // no player, and start appears for me.
        Push("PhomLeaveRoom", "OrderPlayer", 0, "Host", 1, "PhomOrderPlayerPrev", 0);
        Assert.True(game.objPlayers[3].IsEmpty);
        Assert.False(Shown(game.objPlayers[3].txtUserName, game.objPlayers[3].txtUserMoney, game.objPlayers[3].imgAvatar));
        Assert.Null(game.GetPlayerInRoomBy(0));
        Assert.True(game.objPlayers[0].objHost.activeSelf);
        Assert.True(game.btnStart.activeSelf);
    }

    [Fact]
    public void BuzzChatSettingsMoneyAndInvites()
    {
        GamePhom game = Joined();
        game.OnClickBuzz();
        Assert.NotNull(Sent("BPlayerBuzz"));
        Push("BPlayerBuzz");
        Assert.True(game.phomAlertController.effectBuzz.activeSelf);
        Push("PlayerChatting", "ChatType", 0, "Order", 0, "ChatContent", 1);
        Assert.Equal("Chat/Emotion/1", game.objPlayers[3].chatEmotion.sprite.name);
        Push("PlayerChatting", "ChatType", 1, "Order", 0, "ChatContent", 2);
        Assert.Equal("Chat/SimpleText/2", game.objPlayers[3].chatSimpleMessage.sprite.name);
        Push("PlayerChatting", "ChatType", 2, "Order", 0, "ChatContent", "hi");
        Assert.Equal("hi", game.objPlayers[3].chatMessage.text);
        // The settings change is announced with the new stake, and seat index 2 becomes locked.
        Push("SettingRoom", "IndexLock", new[] { 2 }, "Time", 15, "Money", 4000L);
        Assert.Equal("Chủ phòng thay đổi tiền cược 4.000!", Alert(game));
        Assert.True(game.objLocks[1].activeSelf);
        Assert.Equal("4.000", game.txtMoneyRoom.text);
        MoneyReceived();
        Invites(game.prefabInviteJoinRoom);
    }
}

/// <summary>The Phom rules: what makes a phom, what a discard can be eaten into, and melds regrouped.</summary>
public class PhomRuleTests
{
    /// <summary>Cards as the deck makes them: number id / 4 + 1, suit id % 4.</summary>
    static PhomCard Card(int id)
    {
        // Number and suit follow the deck: id 20 is the 6 of suit 0, and id 21 the 6 of suit 1.
        PhomCard card = new GameObject(id.ToString()).AddComponent<PhomCard>();
        card.Id = id;
        card.Number = id / 4 + 1;
        card.Suite = id % 4;
        return card;
    }

    static PhomHand Hand(params int[] ids) { return new PhomHand(ids.Select(Card).ToList()); }

    /// <summary>
    /// The rows cover a set of three, a set of four out of order, a shuffled run and a five-card
    /// run. They then cover too few cards, a mixed-suit run, a run with a gap, and two aces with a
    /// 2.
    /// </summary>
    [Theory]
    [InlineData(true, 0, 1, 2)]
    [InlineData(true, 3, 0, 2, 1)]
    [InlineData(true, 24, 16, 20)]
    [InlineData(true, 16, 20, 24, 28, 32)]
    [InlineData(false, 16, 20)]
    [InlineData(false, 16, 21, 24)]
    [InlineData(false, 16, 20, 28)]
    [InlineData(false, 0, 1, 4)]
    public void APhomIsASetOrARunOfOneSuitInAnyOrder(bool phom, params int[] ids)
    {
        Assert.Equal(phom, Hand(ids).IsPhom());
    }

    [Fact]
    public void ADiscardIsEatenIntoEverySetAndRunItCompletes()
    {
        // The 6 of suit 0 can join the sixes 21 and 22, the runs 4-5-6 and 5-6-7 of suit 0, and
        // the four-card run 4-7; the jack 40 fits nothing. With only 17 and 40, no phom forms.
        PhomCard six = Card(20);
        List<PhomHand> hands = PhomUtility.GetHandCatch(six, new[] { 16, 12, 24, 21, 22, 40 }.Select(Card).ToList());
        Assert.Equal(new[] { "20,21,22", "12,16,20", "16,20,24", "12,16,20,24" }, hands.Select(h => string.Join(",", h.Cards.Select(c => c.id).OrderBy(i => i))));
        Assert.Empty(PhomUtility.GetHandCatch(six, new[] { 17, 40 }.Select(Card).ToList()));
        // 40, 0, 8, 4 holds the run A-2-3 of suit 0. Changing 4 to 5 moves the 2 to suit 1 and
        // breaks the run.
        Assert.True(PhomUtility.ExistPhom(new[] { 40, 0, 8, 4 }.Select(Card).ToList()));
        Assert.False(PhomUtility.ExistPhom(new[] { 40, 0, 8, 5 }.Select(Card).ToList()));
    }

    [Fact]
    public void ANewMeldTakesItsCardsFromTheOldOnes()
    {
        PhomMyPlayer player = new GameObject("me").AddComponent<PhomMyPlayer>();
        player.SetPlayer("me", 0);
        player.CardInHands.Cards.AddRange(new[] { 12, 16, 20, 24, 25, 26 }.Select(Card));
        // The first meld is the run 4-5-6-7 of suit 0, ids 12 to 24.
        player.CreatePhom(player.CardInHands.Cards.FindAll(c => c.id <= 24));
        // 24, 25, 26 is a set of sevens, allowed even though 24 sits in the first meld. 30 is an 8
        // and breaks the set.
        Assert.True(player.CanCreatePhom(Hand(24, 25, 26)));
        Assert.False(player.CanCreatePhom(Hand(24, 25, 30)));
        // The new set takes 24 out of the run, leaving 12, 16, 20, still a phom.
        player.CreatePhom(player.CardInHands.Cards.FindAll(c => c.id >= 24));
        Assert.Equal(new[] { "12,16,20", "24,25,26" }, player.Phoms.Select(h => string.Join(",", h.Cards.Select(c => c.id))));

        // Taking 16, 20 and 24 leaves 12 alone and 25, 26 as a pair. Neither is a meld any more,
        // so only the new one remains, and 12 belongs to none, shown as -1.
        player.CreatePhom(player.CardInHands.Cards.FindAll(c => c.id == 16 || c.id == 20 || c.id == 24));
        Assert.Equal(new[] { "16,20,24" }, player.Phoms.Select(h => string.Join(",", h.Cards.Select(c => c.id))));
        Assert.Equal(-1, player.GetCardInHandBy(12).ofPhom);
    }
}
