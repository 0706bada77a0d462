/*
 * Plays XiPe against one other player through pushed server messages and checks seats, cards,
 * bets, results, leaving, kicking and chat, then tests card ids and chip columns on their own.
 * Seats on screen are turned so that my order is listPlayer[0]: joined at order 1, order 0 shows
 * at index 4 of five, and when the room is created at order 0, order 1 shows at index 1. A face-up
 * card shows Deck/ plus its id plus one, and a face-down card shows Deck/0.
 */
using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class XiPeTests : TableTest
{
    GameXiPe Created() { return WithOther<GameXiPe>(5); }

    /// <summary>The other player's room, joined at seat 1, with these ready states.</summary>
    GameXiPe Joined(params bool[] ready)
    {
        // PlayerState gives a ready flag for each entry of IdUser in the same order, so the first
        // flag is the other player's and the second is mine.
        return Table<GameXiPe>(5, me, Sfs("IsCreate", false, "OrderPlayer", 1, "Host", 0, "IdUser", new[] { other, me }, "Order", new[] { 0, 1 },
            "PlayerState", ready, "IndexLock", new int[0], "Money", 1000L, "Time", 15));
    }

    /// <summary>A round of seats 0 and 1: my first cards are 29 and 51.</summary>
    GameXiPe Started()
    {
        GameXiPe game = Created();
        Push("StartGameXiPe", "Success", true, "Order", new[] { 0, 1 }, "Card", new[] { 29, 51 }, "Time", 15);
        Engine.Run(2);
        return game;
    }

    static string Face(XiPePlayer player, int slot) { return player.ListCard[slot].imgCard.sprite.name; }

    [Fact]
    public void APlayerJoiningFillsTheSeat()
    {
        GameXiPe game = Created();
        Assert.True(game.listPlayer[1].IsHasPlayer);
        Assert.Equal(otherName, game.listPlayer[1].txtName.text);
        Assert.Equal("500.000", game.listPlayer[1].txtMoney.text);
    }

    [Fact]
    public void TheTableOpensShowingOnlyWhatTheCodeShows()
    {
        GameXiPe game = Joined(true, false);
        // Only index 4, the other player at order 0 who is host, shows the host mark.
        Assert.Equal(new[] { false, false, false, false, true }, game.listPlayer.Select(p => p.objHost.activeInHierarchy));
        // The other's ready flag is true here, yet no ready mark shows when the table opens.
        Assert.All(game.listPlayer, p => Assert.False(p.objReady.activeInHierarchy || p.objResult.activeInHierarchy || p.imgResult.gameObject.activeInHierarchy || p.imgChat.gameObject.activeInHierarchy));
        Assert.False(game.listPlayer[2].txtName.gameObject.activeInHierarchy);
        Assert.False(game.btnTo.activeInHierarchy || game.btnTheo.activeInHierarchy || game.btnNhuongTo.activeInHierarchy);
    }

    [Fact]
    public void ThePlayerWhoBecomesHostShowsNoReadyMark()
    {
        GameXiPe game = Joined(false, true);
        Assert.True(game.listPlayer[0].objReady.activeSelf);
        // Order 0 leaves and the host passes to order 1, me, so the host mark replaces my ready
        // mark.
        Push("cmdLeaveRoom", "Host", 1, "OrderPlayer", 0, "NumStartGame", 0);
        Assert.True(game.listPlayer[0].objHost.activeSelf);
        Assert.False(game.listPlayer[0].objReady.activeSelf);
    }

    [Fact]
    public void ReadyIsSentAndTheStateShowsTheMarks()
    {
        GameXiPe game = Joined(false, false);
        // The first click sends ready with my order 1, and once XiPeState marks me ready the next
        // click sends not ready.
        game.OnClickReady();
        Assert.True(Sent("CMD_XiPeReady").GetBool("isReady"));
        Assert.Equal(1, Sent("CMD_XiPeReady").GetInt("Order"));
        Push("XiPeState", "PlayerState", new[] { true }, "Order", new[] { 1 });
        Assert.True(game.listPlayer[0].objReady.activeSelf);
        game.OnClickReady();
        Assert.False(Sent("CMD_XiPeReady").GetBool("isReady"));
    }

    [Fact]
    public void TheStartDealsTwoCardsMineFaceUp()
    {
        GameXiPe game = Started();
        // My cards keep the dealt order and show face up, 29 as Deck/30 and 51 as Deck/52, while
        // the other's show Deck/0.
        Assert.Equal(new[] { 29, 51 }, game.listPlayer[0].ListCard.Take(2).Select(c => c.IdCard));
        Assert.Equal("Deck/30", Face(game.listPlayer[0], 0));
        Assert.Equal("Deck/52", Face(game.listPlayer[0], 1));
        Assert.Equal("Deck/0", Face(game.listPlayer[1], 0));
        Assert.False(game.btnReady.activeSelf);
    }

    [Fact]
    public void TheShownCardIsChosenAndTheOthersOpens()
    {
        GameXiPe game = Started();
        // The click only sends the slot index with my order, and nothing moves until the server
        // echoes the choice.
        game.OnClickFirstCard(0);
        Assert.Equal(0, Sent("cmdFirstTwoCard").GetInt("firstTwoCard"));
        Assert.Equal(0, Sent("cmdFirstTwoCard").GetInt("OrderPlayer"));
        Push("cmdFirstTwoCard", "indexCard", 0, "OrderPlayer", 0, "idCard", 29);
        Engine.Run(1);
        // After the echo the two cards swap slots, so 51 sits at slot 0 drawn gray and the chosen
        // 29 at slot 1.
        Assert.Equal(new[] { 51, 29 }, game.listPlayer[0].ListCard.Take(2).Select(c => c.IdCard));
        Assert.Equal(Color.gray, game.listPlayer[0].ListCard[0].imgCard.color);
        // The other's choice reveals that card: id 8 at slot 1 shows Deck/9.
        Push("cmdFirstTwoCard", "indexCard", 1, "OrderPlayer", 1, "idCard", 8);
        Engine.Run(1);
        Assert.Equal("Deck/9", Face(game.listPlayer[1], 1));
    }

    [Fact]
    public void LaterCardsAreDealtAndTheHoleCardStaysDown()
    {
        GameXiPe game = Started();
        // Slot 2 is dealt face up for both seats, while slot 4 stays face down even for me, though
        // its id 11 is stored.
        Push("cmdDealCard", "Order", new[] { 0, 1 }, "IdCard", new[] { 10, 20 }, "indexCard", 2);
        Engine.Run(2);
        Assert.Equal("Deck/11", Face(game.listPlayer[0], 2));
        Assert.Equal("Deck/21", Face(game.listPlayer[1], 2));
        Push("cmdDealCard", "Order", new[] { 0, 1 }, "IdCard", new[] { 11, 21 }, "indexCard", 4);
        Engine.Run(2);
        Assert.Equal("Deck/0", Face(game.listPlayer[0], 4));
        Assert.Equal(11, game.listPlayer[0].ListCard[4].IdCard);
    }

    [Fact]
    public void ATurnShowsTheBetsAndItsTimerStopsByItself()
    {
        GameXiPe game = Started();
        // With isTo true and isTheo false the To and NhuongTo buttons show and Theo stays hidden.
        Push("cmdTurnPlayer", "OrderPlayer", 0, "isFirstTurn", true, "isTo", true, "isTheo", false);
        Assert.True(game.objBetButtons.activeSelf);
        Assert.True(game.btnTo.activeSelf);
        Assert.True(game.btnNhuongTo.activeSelf);
        Assert.False(game.btnTheo.activeSelf);
        Assert.True(game.listPlayer[0].imgTime.gameObject.activeSelf);
        // The seat timer hides itself after the 15-second turn time given at the start, without
        // another message.
        Engine.Run(16);
        Assert.False(game.listPlayer[0].imgTime.gameObject.activeSelf);
        Push("cmdTurnPlayer", "OrderPlayer", 1, "isFirstTurn", false, "isTo", true, "isTheo", true);
        Assert.False(game.objBetButtons.activeSelf);
    }

    [Fact]
    public void BetsGoToThePotAndAFoldTurnsTheCardsOver()
    {
        GameXiPe game = Started();
        Push("cmdTurnPlayer", "OrderPlayer", 0, "isFirstTurn", false, "isTo", true, "isTheo", false);
        // The pot and money change only when the server echoes CMD_To.
        game.OnClickTo(3);
        Assert.Equal(3, Sent("CMD_To").GetInt("typeTo"));
        Assert.Equal(0, Sent("CMD_To").GetInt("OrderPlayer"));
        Push("CMD_To", "OrderPlayer", 0, "typeTo", 3, "moneyTo", 2000L, "moneyTheo", 0L, "moneyAllPlayerTo", 4000L);
        Assert.False(game.btnTo.activeInHierarchy);
        Assert.Equal("4.000", game.txtMoneyAllPlayerTo.text);
        // One BoxTo appears for the bet and is gone 1.5 seconds later, when my money reads 500.000
        // less the 2.000 bet, 498.000.
        Assert.Single(Engine.FindAll<BoxTo>());
        Engine.Run(1.5f);
        Assert.Equal("498.000", game.listPlayer[0].txtMoney.text);
        Assert.Empty(Engine.FindAll<BoxTo>());
        Push("CMD_To", "OrderPlayer", 1, "typeTo", 0, "moneyTo", 0L, "moneyTheo", 0L, "moneyAllPlayerTo", 4000L);
        Engine.Run(1);
        Assert.Equal("Deck/0", Face(game.listPlayer[1], 1));
    }

    [Fact]
    public void TheHoleCardIsAskedForAndOpened()
    {
        GameXiPe game = Started();
        Push("cmdDealCard", "Order", new[] { 0, 1 }, "IdCard", new[] { 11, 21 }, "indexCard", 4);
        Engine.Run(2);
        // Both the FinalCardClick component and the hole card itself send cmdOpenCard for slot 4
        // with my order.
        Find<FinalCardClick>().SendMessageTo("OnMouseDown");
        Assert.Equal(4, Sent("cmdOpenCard").GetInt("indexCard"));
        Assert.Equal(0, Sent("cmdOpenCard").GetInt("OrderPlayer"));
        // Clearing the recorded requests makes the next check see only what the card click sent.
        GameServer.Requests.Clear();
        Engine.Send(game.listPlayer[0].ListCard[4].gameObject, "OnMouseDown");
        Assert.Equal(4, Sent("cmdOpenCard").GetInt("indexCard"));
        Push("cmdOpenCard", "OrderPlayer", 1, "indexCard", 4);
        Engine.Run(1);
        Assert.Equal("Deck/22", Face(game.listPlayer[1], 4));
    }

    [Fact]
    public void TheResultOpensTheHandsAndPaysTheWinner()
    {
        GameXiPe game = Started();
        Push("cmdDealCard", "Order", new[] { 0, 1 }, "IdCard", new[] { 11, 21 }, "indexCard", 4);
        Engine.Run(2);
        // The result pays order 0 and opens the hands of the orders in OrdersOpenCard, so the
        // other's hole card 21 shows Deck/22 and my money reads 500.000 plus 4.000.
        Push("cmdResurt", "OrderPlayer", 0, "money", 4000L, "OrdersOpenCard", new[] { 0, 1 }, "Order", new[] { 0, 1 });
        Engine.Run(1.5f);
        Assert.Equal("Deck/22", Face(game.listPlayer[1], 4));
        Assert.Equal("imgWin", game.listPlayer[0].imgResult.sprite.name);
        Assert.Equal("imgLose", game.listPlayer[1].imgResult.sprite.name);
        Assert.Equal("504.000", game.listPlayer[0].txtMoney.text);
        // The refund adds 1000 to seat 1, from 500.000 to 501.000, and five more seconds bring the
        // ready button back.
        Push("cmdRepay", "OrderPlayer", 1, "money", 1000L);
        Engine.Run(1.5f);
        Assert.Equal("501.000", game.listPlayer[1].txtMoney.text);
        Engine.Run(5);
        Assert.True(game.btnReady.activeSelf);
    }

    [Fact]
    public void LeavingAndKickingEmptySeats()
    {
        GameXiPe game = Created();
        // The kick acts on the avatar clicked last, seat 1, and the server's echo empties that
        // seat.
        game.listPlayer[1].ClickBtnAvarta();
        game.OnClickKick();
        Assert.Equal(1, Sent("cmdKick").GetInt("OrderPlayer"));
        Push("cmdKick", "OrderPlayer", 1);
        Assert.False(game.listPlayer[1].IsHasPlayer);
        Push("PlayerJoinRoom", "OrderPlayerJoin", 2, "IdPlayerJoin", other);
        // A leave at order 2 empties that seat, and a leave at my own order 0 takes me back to
        // ConnectRoom.
        Push("cmdLeaveRoom", "Host", 0, "OrderPlayer", 2, "NumStartGame", 0);
        Assert.False(game.listPlayer[2].IsHasPlayer);
        game.OnClickLeave();
        Assert.NotNull(Sent("cmdLeaveRoom"));
        Push("cmdLeaveRoom", "Host", 1, "OrderPlayer", 0, "NumStartGame", 0);
        Until(() => Engine.CurrentScene == "ConnectRoom");

        game = Created();
        Push("cmdKick", "OrderPlayer", 0);
        Assert.True(GameConfig.isBeKick);
        Until(() => Engine.CurrentScene == "ConnectRoom");
    }

    [Fact]
    public void ChatSettingsMoneyAndInvites()
    {
        GameXiPe game = Created();
        // ChatType picks the display: 0 is an emotion sprite and 1 a preset text sprite, both
        // numbered by ChatContent, and 2 is free text in a ChatText under posChatText.
        Push("PlayerChatting", "ChatType", 0, "Order", 1, "ChatContent", 3);
        Assert.Equal("Chat/Emotion/3", game.listPlayer[1].imgChat.sprite.name);
        Push("PlayerChatting", "ChatType", 1, "Order", 1, "ChatContent", 4);
        Assert.Equal("Chat/SimpleText/4", game.listPlayer[1].imgChat.sprite.name);
        Push("PlayerChatting", "ChatType", 2, "Order", 1, "ChatContent", "hi");
        Assert.Equal("hi", game.listPlayer[1].posChatText.GetComponentInChildren<ChatText>().txtChat.text);
        // The settings change pops a message with the new bet, updates the room money, locks seat
        // 3 and sets GameConfig.RoomTime.
        Push("SettingRoom", "IndexLock", new[] { 3 }, "Money", 6000L, "Time", 20, "IsGetRoomSetting", false);
        Assert.Contains(Engine.FindAll<SFSResponseOutGamePlay>(), p => p.txtMessage.text.StartsWith("Tiền cược: 6.000"));
        Assert.Equal("6.000", game.txtMoneyRoom.text);
        Assert.True(game.listPlayer[3].IsLock);
        Assert.Equal(20, GameConfig.RoomTime);
        MoneyReceived();
        Invites(game.prefabInviteJoinRoom);
    }
}

/// <summary>The XiPe card ids and the chip columns of a bet.</summary>
public class XiPeRuleTests
{
    /// <summary>
    /// The expected values fit id = number × 4 + suit (29 = 7×4+1, 51 = 12×4+3, 52 = 13×4+0), and
    /// the face is the id plus one except for 52, which wraps to Deck/1.
    /// </summary>
    [Theory]
    [InlineData(29, 7, 1, "Deck/30")]
    [InlineData(51, 12, 3, "Deck/52")]
    [InlineData(52, 13, 0, "Deck/1")]
    public void ACardIdGivesItsNumberSuitAndFace(int id, int number, int suit, string face)
    {
        XiPeCard card = new GameObject().AddComponent<XiPeCard>();
        card.IdCard = id;
        card.SetImageCard();
        Assert.Equal(number, card.Number);
        Assert.Equal(suit, card.Suite);
        Assert.Equal(face, card.imgCard.sprite.name);
    }

    /// <summary>
    /// The thousands are split into decimal digits, lowest first, with one column of that chip type
    /// per non-zero digit and the fourth column taking the rest: 12345000 is 12345 thousand, so 5,
    /// 4, 3 and 12 chips, 4520000 skips its zero digit, and 999 is under a thousand and shows
    /// nothing.
    /// </summary>
    [Theory]
    [InlineData(4520000, "1x2 2x5 3x4")]
    [InlineData(12345000, "0x5 1x4 2x3 3x12")]
    [InlineData(1000, "0x1")]
    [InlineData(999, "")]
    public void ABetIsShownAsOneChipColumnPerDigitOfThousands(long money, string columns)
    {
        BoxTo box = new GameObject().AddComponent<BoxTo>();
        box.pfMoneyTo.listImgChip = Enumerable.Range(0, 4).Select(i => new Sprite()).ToList();
        box.AddMoneyTo(money);
        Assert.Equal(columns, string.Join(" ", box.listMoneyTo.Select(m => m.type + "x" + m.number)));
    }
}

/// <summary>
/// Lets a mouse message be sent to a component's GameObject, as the hole-card test does with
/// FinalCardClick.
/// </summary>
static class MouseMessage
{
    public static void SendMessageTo(this Component component, string message) { Engine.Send(component.gameObject, message); }
}
