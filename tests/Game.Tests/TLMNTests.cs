/*
 * Drives a GameTLMN table by pushing server events and checks the screen it shows and the requests
 * it sends back. Helpers open the table in three ways: as host (Created), as a joiner at order 1
 * (Joined), or as host who has been dealt cards and plays first (Dealt). Each test then pushes
 * events in order and reads buttons, seats, cards, notices or the last request sent. Seats are
 * shown relative to the local player: with local order 1, order 0 sits at players[3], that is
 * (order − mine + 4) % 4, while for the host at order 0 slots equal orders.
 */
using System.Linq;
using Assets.Scripts.MultiGame.GameTLMN;
using Sfs2X;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TLMNTests : TableTest
{
    GameTLMN Created() { return Table<GameTLMN>(1, me); }

    GameTLMN Joined() { return Joined<GameTLMN>(1); }

    /// <summary>A room joined at seat 1, the other player at seat 0, with that host, round and ready states.</summary>
    GameTLMN Joined(int host, bool started, params bool[] ready)
    {
        // PlayerState holds ready flags by order, so the first flag belongs to the other player,
        // who is shown at players[3].
        return Table<GameTLMN>(1, me, Sfs("IsCreate", false, "OrderPlayer", 1, "Host", host, "IdUser", new[] { other, me }, "Order", new[] { 0, 1 },
            "PlayerState", ready, "IndexLock", new int[0], "Money", 1000L, "Time", 15, "Started", started));
    }

    /// <summary>The host with the other player at seat 1, dealt the cards, and first to play.</summary>
    GameTLMN Dealt(params int[] ids)
    {
        GameTLMN game = Created();
        Push("PlayerJoinRoom", "IdPlayerJoin", other, "OrderPlayerJoin", 1);
        Push("TLMNDeal", "TLMNPlayerDeck", ids);
        // A first card of -1 sets no card that the opening hand must hold;
        // TheFirstHandMustHoldTheFirstCard uses 0 instead.
        Push("TLMNFirstTurn", "TLMNGoFirstPlayer", 0, "TLMNGoFirstCard", -1);
        return game;
    }

    /// <summary>
    /// A down followed by an up with no hold or drag in between counts as a tap, which toggles the
    /// card between Idle and the lifted OnHand state.
    /// </summary>
    static void Tap(TLMNCard card)
    {
        var handler = card.GetComponent<TLMNCardEventHandler>();
        handler.OnPointerDown(new PointerEventData());
        handler.OnPointerUp(new PointerEventData());
    }

    static string Notice(GameTLMN game) { return game.txtNotice.text; }

    [Fact]
    public void APlayerJoiningFillsTheSeat()
    {
        GameTLMN game = Created();
        Push("PlayerJoinRoom", "IdPlayerJoin", other, "OrderPlayerJoin", 2);
        Engine.Run(1);
        Assert.True(game.players[2].ui.gameObject.activeSelf);
        Assert.False(game.btnNoPlayer[2].activeSelf);
        Assert.Equal(otherName, game.players[2].txtName.text);
        // Money is shown with dots between thousands, as in 500.000.
        Assert.Equal("500.000", game.players[2].txtMoney.text);
        Assert.NotNull(Sent("TLMNJoinRoom"));
        Assert.False(Shown(game.objLock));
    }

    [Fact]
    public void TheTableOpensShowingOnlyWhatTheCodeShows()
    {
        GameTLMN game = Joined(1, false, true, false);
        // Order 0 is ready and order 1, the local player at players[0], is host, so only those two
        // marks show.
        Assert.True(game.players[3].imgReady.gameObject.activeSelf);
        Assert.False(game.players[0].imgReady.gameObject.activeSelf);
        Assert.Equal(new[] { true, false, false, false }, game.players.Select(p => p.imgHost.gameObject.activeSelf));
        Assert.All(game.players, p => Assert.DoesNotContain(true, new Component[] { p.imgPass, p.imgResult, p.imgTimeCircle, p.imgTimeBar, p.moneyPopup.transform,
            p.chatEmotion, p.chatSimpleText, p.chatText, p.flyingMoney }.Select(c => c.gameObject.activeSelf)));
        Assert.False(game.effectBuzz.activeSelf);
        Assert.False(game.shadowCard.gameObject.activeSelf);
    }

    [Fact]
    public void AViewerDealtIntoTheNextGamePlays()
    {
        GameTLMN game = Joined(0, true, false, false);
        // In a started room the local player, not ready, is a gray viewer until a deal includes
        // their cards.
        Assert.Equal(Color.gray, game.players[0].imgAvatar.color);
        Push("TLMNDeal", "TLMNPlayerDeck", new[] { 0, 5 });
        Assert.Equal(Color.white, game.players[0].imgAvatar.color);
    }

    [Fact]
    public void ReadyAndUnreadyShowTheMark()
    {
        GameTLMN game = Joined();
        Assert.True(game.btnReady.activeSelf);
        game.OnClickReady();
        // Requests carry the local order, 1 here, and the ready mark shows on players[0] once the
        // server echoes it.
        Assert.Equal(1, Sent("TLMNReady").GetInt("Order"));
        Push("TLMNReady", "EnoughMoney", true, "Order", 1);
        Assert.True(game.players[0].imgReady.gameObject.activeSelf);
        Assert.True(game.btnUnready.activeSelf);

        game.OnClickUnready();
        Assert.Equal(1, Sent("TLMNBoReady").GetInt("Order"));
        Push("TLMNBoReady", "Order", 1);
        Assert.False(game.players[0].imgReady.gameObject.activeSelf);

        // EnoughMoney false turns the ready echo into the short-of-money notice.
        Push("TLMNReady", "EnoughMoney", false, "Order", 1);
        Assert.Equal("Bạn không đủ tiền chơi bàn này.", Notice(game));
    }

    [Fact]
    public void AStartTheServerRefusesSaysWhy()
    {
        GameTLMN game = Created();
        Assert.True(game.btnStart.activeSelf);
        game.OnClickStart();
        Assert.Equal(0, Sent("TLMNStart").GetInt("Order"));
        // EnoughMoney chooses between two notices; the false case gives the same notice as a ready
        // reply without enough money.
        Push("TLMNCantDeal", "EnoughMoney", true);
        Assert.Equal("Đối thủ chưa sẵn sàng.", Notice(game));
        Push("TLMNCantDeal", "EnoughMoney", false);
        Assert.Equal("Bạn không đủ tiền chơi bàn này.", Notice(game));
    }

    [Fact]
    public void TheDealShowsMyHandInOrderAndTheFirstPlayerPlays()
    {
        GameTLMN game = Dealt(51, 0, 20, 5);
        // The deal 51, 0, 20, 5 is sorted to 0, 5, 20, 51, each sprite is Deck/ followed by id +
        // 1, and the x positions rise from left to right.
        Assert.Equal(new[] { 0, 5, 20, 51 }, game.players[0].Cards.Select(c => c.Id));
        Assert.Equal(new[] { "Deck/1", "Deck/6", "Deck/21", "Deck/52" }, game.players[0].Cards.Select(c => c.imgCard.sprite.name));
        Assert.True(game.players[0].Cards.Select(c => c.rect.localPosition.x).SequenceEqual(game.players[0].Cards.Select(c => c.rect.localPosition.x).OrderBy(x => x)));
        Assert.False(game.btnStart.activeSelf);
        Assert.True(game.btnPutHand.activeSelf);
        Assert.False(game.btnPass.activeSelf);
    }

    [Fact]
    public void ATapLiftsACardAndAHeldDragMovesIt()
    {
        GameTLMN game = Dealt(0, 5, 20, 51);
        TLMNCard card = game.players[0].Cards[0];
        float y = card.rect.localPosition.y;
        Tap(card);
        Assert.Equal(TLMNCardState.OnHand, card.State);
        // A tap lifts the card by 50 units, and a second tap puts it back.
        Assert.Equal(y + 50, card.rect.localPosition.y);
        Tap(card);
        Assert.Equal(TLMNCardState.Idle, card.State);
        Assert.Equal(y, card.rect.localPosition.y);

        var handler = card.GetComponent<TLMNCardEventHandler>();
        handler.OnPointerDown(new PointerEventData());
        // Holding for 1.2 seconds starts a drag, which shows the shadow card.
        Engine.Run(1.2f);
        Assert.True(game.shadowCard.gameObject.activeSelf);
        Engine.MousePosition = card.transform.parent.position + game.SavePosition[2];
        handler.OnDrag(new PointerEventData());
        handler.OnPointerUp(new PointerEventData { dragging = true });
        handler.OnEndDrag(new PointerEventData());
        // Dropping the first card at slot 2's saved position moves it from index 0 to index 2, and
        // the other cards shift left.
        Assert.Equal(new[] { 5, 20, 0, 51 }, game.players[0].Cards.Select(c => c.Id));
        Assert.Equal(game.SavePosition[2], card.rect.localPosition);
        Assert.False(game.shadowCard.gameObject.activeSelf);

        handler.OnPointerDown(new PointerEventData());
        Engine.Run(1.2f);
        // A long hold with no drag leaves the card where it is and hides the shadow, and the next
        // tap still lifts the card.
        handler.OnPointerUp(new PointerEventData());
        Assert.Equal(game.SavePosition[2], card.rect.localPosition);
        Assert.False(game.shadowCard.gameObject.activeSelf);
        Tap(card);
        Assert.Equal(TLMNCardState.OnHand, card.State);
    }

    [Fact]
    public void PlayingSendsALegalHandAndTheServersHandGoesOnTheTable()
    {
        GameTLMN game = Dealt(0, 1, 20, 51);
        Tap(game.players[0].Cards[0]);
        // Ids 0 and 20 are a 3 and an 8, which make no hand, so the table shows a notice and sends
        // nothing.
        Tap(game.players[0].Cards[2]);
        game.OnClickPutHand();
        Assert.Equal("Bài không hợp lệ.", Notice(game));
        Assert.Null(Sent("TLMNPutHand"));

        Tap(game.players[0].Cards[2]);
        // Swapping 20 for 1 leaves 0 and 1, a pair of 3s, which is sent with the local order and
        // the type name.
        Tap(game.players[0].Cards[1]);
        game.OnClickPutHand();
        Assert.Equal(new[] { 0, 1 }, Sent("TLMNPutHand").GetIntArray("TLMNHand"));
        Assert.Equal(0, Sent("TLMNPutHand").GetInt("OrderPlayer"));
        Assert.Equal("Pair", Sent("TLMNPutHand").GetUtfString("TLMNPutHandType"));
        Assert.False(game.btnPutHand.activeSelf);

        Push("TLMNPutHand", "TLMNHand", new[] { 0, 1 }, "OrderPlayer", 0, "TLMNAutoPutThreeSpade", false);
        // The server's echo takes the played cards out of the hand, leaving 20 and 51, and parents
        // them to onTableCardPosition.
        Assert.Equal(new[] { 20, 51 }, game.players[0].Cards.Select(c => c.Id));
        Assert.All(game.CurrentHand.Cards, c => Assert.Same(game.onTableCardPosition, c.transform.parent));
        Push("TLMNPutHand", "TLMNHand", new[] { 8, 9 }, "OrderPlayer", 1, "TLMNAutoPutThreeSpade", false);
        Assert.Equal(TLMNHandType.Pair, game.CurrentHand.Type);
        // deck.Cards is read by id here: card 0 from the earlier hand is hidden, and card 8 from
        // the new hand is shown.
        Assert.False(game.deck.Cards[0].gameObject.activeSelf);
        Assert.True(game.deck.Cards[8].gameObject.activeSelf);
    }

    [Fact]
    public void TheFirstHandMustHoldTheFirstCard()
    {
        GameTLMN game = Dealt(0, 20, 21, 51);
        // A first card of 0 makes any hand without id 0 invalid, even though 20 and 21 are a pair.
        Push("TLMNFirstTurn", "TLMNGoFirstPlayer", 0, "TLMNGoFirstCard", 0);
        Tap(game.players[0].Cards[1]);
        Tap(game.players[0].Cards[2]);
        game.OnClickPutHand();
        Assert.Equal("Bài không hợp lệ.", Notice(game));
        Assert.Null(Sent("TLMNPutHand"));
    }

    [Fact]
    public void PassingIsSentAndMarked()
    {
        GameTLMN game = Dealt(0, 5, 20, 51);
        game.OnClickPass();
        Assert.Equal(0, Sent("TLMNPass").GetInt("OrderPlayer"));
        Push("TLMNPass", "OrderPlayer", 1);
        // The other player's pass shows at players[1], because orders and slots match for the host
        // at order 0.
        Assert.True(game.players[1].imgPass.gameObject.activeSelf);
    }

    [Fact]
    public void TurnsMoveAndTheTimerRuns()
    {
        GameTLMN game = Dealt(0, 5, 20, 51);
        Push("TLMNPutHand", "TLMNHand", new[] { 8 }, "OrderPlayer", 1, "TLMNAutoPutThreeSpade", false);
        Push("TLMNNextTurn", "TLMNNextPlayer", 0, "TLMNNewRound", false);
        // With a hand already on the table, the local player's turn offers pass.
        Assert.True(game.btnPass.activeSelf);
        Push("TLMNNextTurn", "TLMNNextPlayer", 1, "TLMNNewRound", false);
        Assert.False(game.btnPutHand.activeSelf);
        Push("TLMNCountDown", "OrderPlayer", 1, "TLMNTimeToThink", 15);
        Engine.Run(1.5f);
        Assert.True(game.players[1].imgTimeCircle.gameObject.activeSelf);
        // After 1.5 of 15 seconds the circle should be about 1 − 1.5 / 15 = 0.9 full.
        Assert.InRange(game.players[1].imgTimeCircle.fillAmount, 0.85f, 0.95f);
        Push("TLMNNextTurn", "TLMNNextPlayer", 0, "TLMNNewRound", true);
        Assert.False(game.players[1].imgTimeCircle.gameObject.activeSelf);
        // A new round clears the hand on the table, hides the turn timer and offers no pass
        // button.
        Assert.Equal(TLMNHandType.None, game.CurrentHand.Type);
        Assert.False(game.btnPass.activeSelf);
    }

    [Fact]
    public void ResultsShowRanksMoneyAndTheTableRestarts()
    {
        GameTLMN game = Dealt(0, 5, 20, 51);
        Push("TLMNWin", "OrderPlayer", 1, "TLMNResult", 1, "TLMNHasDiePlayer", false);
        // Result sprites are indexed by TLMNResult − 1: result 1 gives spriteResult0, and result 2
        // gives spriteResult1.
        Assert.Equal("spriteResult0", game.players[1].imgResult.sprite.name);
        Push("TLMNEnd", "TLMNDieGame", false, "OrderPlayer", 0, "TLMNResult", 2);
        Assert.Equal("spriteResult1", game.players[0].imgResult.sprite.name);
        // Ending the game moves the cards left in hand to the OnTable state.
        Assert.All(game.players[0].Cards, c => Assert.Equal(TLMNCardState.OnTable, c.State));
        Push("TLMNResultMoney", "OrderPlayer0", -1000L, "OrderPlayer1", 1000L, "OrderPlayer2", 0L, "OrderPlayer3", 0L);
        Assert.Equal("-1.000", game.players[0].txtResultMoney.text);
        // Losses show in full, but wins show 3% less: 1000 shows as 970, and later 2000 shows as
        // 1.940.
        Assert.Equal("970", game.players[1].txtResultMoney.text);
        Api.Requests.Clear();
        Engine.Run(2.5f);
        Assert.False(game.players[1].txtResultMoney.gameObject.activeInHierarchy);
        // After 2.5 seconds the money labels hide and a GET for the local user goes out through
        // Api; 3 seconds later the hands are cleared and start is offered again.
        Assert.Contains("GET quavinix/user/" + me, Api.Requests);
        Engine.Run(3);
        Assert.Empty(game.players[0].Cards);
        Assert.True(game.btnStart.activeSelf);

        Push("TLMNLock", "OrderPlayer", 1);
        // Lock shows spriteResult4, and a die shows spriteResult5, although its TLMNResult of 0
        // does not follow the result − 1 rule.
        Assert.Equal("spriteResult4", game.players[1].imgResult.sprite.name);
        Push("TLMNDie", "OrderPlayer0", -1, "OrderPlayer1", 1, "OrderPlayer2", -1, "OrderPlayer3", -1, "TLMNResult", 0);
        Assert.Equal("spriteResult5", game.players[1].imgResult.sprite.name);
        Push("TLMNSuperWin", "OrderPlayer", 1, "TLMNMoney", 2000L);
        Assert.Equal("Tới trắng!", game.imgNotice.transform.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.Equal("1.940", game.players[1].txtResultMoney.text);
    }

    [Fact]
    public void LeavingGoesToTheRoomStepAndOthersLeavingMoveTheHost()
    {
        GameTLMN game = Joined();
        // When the other player at order 0 leaves, players[3] is emptied, and with Host 1 the
        // local player becomes host and is offered start.
        Push("TLMNLeaveRoomIdle", "OrderPlayer", 0, "Host", 1);
        Assert.False(game.players[3].txtName.gameObject.activeInHierarchy);
        Assert.True(game.btnNoPlayer[3].activeSelf);
        Assert.Equal(new[] { true, false, false, false }, game.players.Select(p => p.imgHost.gameObject.activeSelf));
        Assert.True(game.btnStart.activeSelf);

        game.OnClickLeave();
        Assert.Equal(me, Sent("TLMNLeaveRoom").GetUtfString("IdUser"));
        Assert.Equal(1, Sent("TLMNLeaveRoom").GetInt("OrderPlayer"));
        // Host -1 after the local player's own leave returns them to ConnectRoom as a plain leave,
        // not a kick.
        Push("TLMNLeaveRoomIdle", "OrderPlayer", 1, "Host", -1);
        Until(() => Engine.CurrentScene == "ConnectRoom");
        Assert.False(GameConfig.isBeKick);
    }

    [Fact]
    public void APlayerTheServerRemovesIsKicked()
    {
        Joined();
        // When the server removes the local order while another player is host, the kicked flag is
        // set before the move to ConnectRoom.
        Push("TLMNLeaveRoomIdle", "OrderPlayer", 1, "Host", 0);
        Until(() => Engine.CurrentScene == "ConnectRoom");
        Assert.True(GameConfig.isBeKick);
    }

    [Fact]
    public void RoomSettingsFromTheServerAreShown()
    {
        GameTLMN game = Joined();
        Push("SettingRoom", "IndexLock", new[] { 3 }, "Time", 10, "Money", 5000L);
        // A stake of 5000 shows as 5.000 both in a popup and in the notice, and the round time
        // goes to the label and to GameConfig.RoomTime.
        Assert.Contains(Engine.FindAll<SFSResponseOutGamePlay>(), p => p.txtMessage.text.StartsWith("Tiền cược: 5.000"));
        Assert.True(game.objLock[2].activeSelf);
        Assert.Equal("10", game.txtRoomTime.text);
        Assert.Equal("Chủ bàn vừa thay đổi tiền cược 5.000", Notice(game));
        Assert.Equal(10, GameConfig.RoomTime);
        Assert.True(game.btnReady.activeSelf);
    }

    [Fact]
    public void ChatBuzzMoneyAndTheInviteList()
    {
        GameTLMN game = Joined();
        // ChatType picks the view: 0 shows an emotion sprite and 1 a stock text sprite, both
        // numbered by ChatContent, and 2 shows the sent text itself, which hides after 2.5
        // seconds.
        Push("PlayerChatting", "ChatType", 0, "Order", 0, "ChatContent", 2);
        Assert.Equal("Chat/Emotion/2", game.players[3].chatEmotion.sprite.name);
        Push("PlayerChatting", "ChatType", 1, "Order", 0, "ChatContent", 5);
        Assert.Equal("Chat/SimpleText/5", game.players[3].chatSimpleText.sprite.name);
        Push("PlayerChatting", "ChatType", 2, "Order", 0, "ChatContent", "chào");
        Assert.Equal("chào", game.players[3].chatText.text);
        Engine.Run(2.5f);
        Assert.False(game.players[3].chatText.gameObject.activeSelf);

        game.OnClickBuzz();
        Assert.NotNull(Sent("BPlayerBuzz"));
        Push("BPlayerBuzz");
        Assert.True(game.effectBuzz.activeSelf);
        MoneyReceived();
        Invites(game.prefabInviteJoinRoom);
    }
}
