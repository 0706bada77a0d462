/*
 * Plays the Mau Binh table through scripted server events. Push feeds an event with its key-value
 * pairs to the table, and Sent reads back the requests the table made to GameServer. Tables come
 * from Created (me as host at order 0), Joined (the other player hosting at order 0, me at order
 * 1), or Dealt, which adds the other player and deals a fixed hand. GameMauBinh.arrCard and the
 * row images are static, so Ids and Limbs read the current hand and row labels straight from the
 * class. AValidSplitOf is the shared check for every auto-arrange test.
 */
using System.Linq;
using System.Threading.Tasks;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MauBinhTests : TableTest
{
    /// <summary>
    /// E2 is E1 with its first two groups of five swapped. Moving each of the first five cards onto
    /// the card five places further on turns E2 back into E1.
    /// </summary>
    static readonly int[] E1 = { 32, 33, 34, 12, 13, 46, 47, 20, 25, 30, 1, 51, 6 };
    static readonly int[] E2 = { 46, 47, 20, 25, 30, 32, 33, 34, 12, 13, 1, 51, 6 };
    static readonly int[] SixPairs = { 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 49 };
    GameMauBinh Created() { return Table<GameMauBinh>(3, me); }

    /// <summary>A room the other player made, joined at seat 1.</summary>
    GameMauBinh Joined(bool started = false, long stake = 1000)
    {
        // Seats are drawn relative to my order. With me at order 1, the other player at order 0
        // lands on view slot 3 and lock index 3 on slot 2, which is what the joined-room tests
        // read.
        return Table<GameMauBinh>(3, me, Sfs("IsCreate", false, "OrderPlayer", 1, "IdUser", new[] { other, me }, "Order", new[] { 0, 1 },
            "PlayerState", new[] { false, false }, "Host", 0, "Money", stake, "RoomType", 1, "isStartGame", started, "IndexRoom", 4,
            "IndexLock", new[] { 3 }, "ChiAt", true));
    }

    /// <summary>The host, with the other player at seat 1, dealt these cards.</summary>
    GameMauBinh Dealt(int[] cards)
    {
        GameMauBinh game = Created();
        Push("PlayerJoinRoom", "OrderPlayerJoin", 1, "IdPlayerJoin", other);
        Push("StartGameMauBinh", "Success", true, "Order", new[] { 0, 1 }, "Card", cards, "Time", 30);
        // The settle button turning on marks the deal as handled, so callers can drag, arrange or
        // settle at once.
        Until(() => game.BtnSettled.activeSelf);
        return game;
    }

    static int[] Ids() { return GameMauBinh.arrCard.Select(c => c.IdCard).ToArray(); }

    static string[] Limbs()
    {
        // Each row's sprite name loses its first 17 characters, leaving only the hand label the
        // assertions compare.
        return new[] { GameMauBinh.imgLimbs1, GameMauBinh.imgLimbs2, GameMauBinh.imgLimbs3 }.Select(i => i.sprite.name.Substring(17)).ToArray();
    }

    [Fact]
    public void ACreatedRoomMakesMeHostAndAJoinedRoomShowsItsSeats()
    {
        GameMauBinh game = Created();
        Assert.True(game.objPlayers[0].IsHost && game.objPlayers[0].gameObject.activeSelf);
        Assert.Equal("Bàn: 1", game.txtIndexRoom.text);
        Assert.Equal("1.000", game.txtMoneyRoom.text);
        Assert.Equal("Bình dân", game.txtTypeRoom.text);
        Assert.NotNull(Sent("GetInforRoom"));

        game = Joined();
        // IndexRoom 4 shows as table 5, one above the index, and RoomType 1 shows the room type
        // text checked next.
        Assert.Equal("Bàn: 5", game.txtIndexRoom.text);
        Assert.Equal("Đại gia", game.txtTypeRoom.text);
        Assert.Equal(otherName, game.objPlayers[3].txtNamePlayer.text);
        Assert.True(game.objPlayers[3].imgHost.gameObject.activeSelf);
        Assert.False(game.objPlayers[0].IsHost);
        Assert.True(game.objPlayers[2].imgLock.gameObject.activeInHierarchy);
        Assert.True(game.txtChiAt.gameObject.activeSelf);
    }

    [Fact]
    public void TheTableOpensShowingOnlyWhatTheCodeShows()
    {
        GameMauBinh game = WithOther<GameMauBinh>(3);
        Assert.False(game.objPlayers[1].imgHost.gameObject.activeInHierarchy);
        Assert.False(game.objPlayers[0].imgLock.gameObject.activeInHierarchy);
        Assert.True(game.objPlayers[2].imgNonPlayer.gameObject.activeInHierarchy);
        Assert.False(game.objPlayers[2].imgLock.gameObject.activeInHierarchy);
        // These two boxes are hidden by a zero scale rather than by deactivation; later tests open
        // them by checking for a unit scale.
        Assert.Equal(Vector3.zero, game.objBoxBinhLung.transform.localScale);
        Assert.Equal(Vector3.zero, game.objBoxExit.transform.localScale);
        SettingControler setting = Find<SettingControler>();
        Assert.False(Shown(setting.objStetting, setting.bntNum4, setting.btnNum2, setting.btnNum3, setting.btnOk, setting.btnCanel, setting.inputTextMoney, setting.inputTextPass));
        MauBinhPlayer mine = game.objPlayers[0];
        Assert.False(Shown(mine.imgTextNotifyLimbs.Concat(mine.imaCard).Concat(mine.listImgCard).Append(mine.imgTypeLimbsCard).Append(mine.imgState).ToArray()));
        Assert.False(Shown(mine.txtState));
    }

    [Fact]
    public void JoiningARunningRoundWaitsAndAsksForThePlayersState()
    {
        GameMauBinh game = Joined(started: true);
        Assert.StartsWith("Bàn đang chơi vui lòng đợi!", game.objAudience.txtNotify.text);
        Assert.False(game.BtnReady.activeSelf);
        Assert.NotNull(Sent("MauBinhStatePlayer"));
        Push("MauBinhStatePlayer", "Order", new[] { 0 }, "StatePlayers", new[] { true }, "Spectator", new[] { 1 });
        Assert.Equal("Xếp xong", game.objPlayers[3].txtState.text);
        Assert.Equal(Color.gray, game.objPlayers[0].btnAvarta.GetComponent<Image>().color);
    }

    [Fact]
    public void APlayerJoiningFillsTheSeat()
    {
        GameMauBinh game = Created();
        Push("PlayerJoinRoom", "OrderPlayerJoin", 2, "IdPlayerJoin", other);
        Engine.Run(1);
        Assert.True(game.objPlayers[2].IsActive);
        Assert.Equal(otherName, game.objPlayers[2].txtNamePlayer.text);
        Assert.Equal("500.000", game.objPlayers[2].txtMoneyPlayer.text);
    }

    [Fact]
    public void ReadySendsAndTheServersStateShowsTheTick()
    {
        GameMauBinh game = Joined();
        game.ClickReady();
        // Joined puts me at order 1, so the ready request carries Order 1. The server's state for
        // order 1 then ticks slot 0, my own seat.
        Assert.True(Sent("ReadyMauBinh").GetBool("isReady"));
        Assert.Equal(1, Sent("ReadyMauBinh").GetInt("Order"));
        Push("StateMauBinh", "PlayerState", new[] { true }, "Order", new[] { 1 });
        Assert.True(game.objPlayers[0].objCheck.activeSelf);
        Assert.Equal("imgButton1", game.BtnReady.GetComponent<Image>().sprite.name);
        // An error event with no fields is enough to raise the money notice.
        Push("MauBinhErro");
        Assert.Contains("Bạn không đủ tiền chơi bàn chơi này", Notices());
    }

    [Fact]
    public void TooLittleMoneyIsNotReady()
    {
        // With the stake raised to 100000, the click sends no ready request and only the notice
        // appears.
        GameMauBinh game = Joined(stake: 100000);
        game.ClickReady();
        Assert.Null(Sent("ReadyMauBinh"));
        Assert.Contains("Bạn không đủ tiền chơi bàn chơi này", Notices());
    }

    [Fact]
    public void AFailedStartSaysWhy()
    {
        Created();
        // The same failed start gives different notices by seat count: alone it reports no
        // opponent, and after a join it reports the opponent not ready.
        Push("StartGameMauBinh", "Success", false);
        Assert.Contains("Chưa có đối thủ", Notices());
        Push("PlayerJoinRoom", "OrderPlayerJoin", 1, "IdPlayerJoin", other);
        Push("StartGameMauBinh", "Success", false);
        Assert.Contains("đối thủ chưa sẵn sàng", Notices());
    }

    [Fact]
    public void ThirteenCardsAreDealtWithTheTimer()
    {
        GameMauBinh game = Dealt(E1);
        // Each card's sprite is named one above its id, so id 32 at the front shows Deck/33.
        // AValidSplitOf uses the same offset through arrImage.
        Assert.Equal(E1, Ids());
        Assert.Equal("Deck/33", GameMauBinh.arrCard[0].GetComponentInChildren<Image>().sprite.name);
        Assert.True(game.objTimeDown.rectTransform.localScale.x < 1);
        Assert.Equal("Đang xếp", game.objPlayers[1].txtState.text);
        // A one-unit think time followed by running 1.2 lets the countdown run out, after which
        // the bar reads scale 1 again.
        Push("MauBinh_TimeThink", "Time", 1);
        Engine.Run(1.2f);
        Assert.Equal(1, game.objTimeDown.rectTransform.localScale.x);
    }

    [Fact]
    public void DraggingACardOntoAnotherSwapsThemAndSendsTheHand()
    {
        Dealt(E2);
        Assert.Equal(new[] { "BinhError", "BinhError", "BinhError" }, Limbs());
        CardMauBinh card = GameMauBinh.arrCard[0];
        // Each pass puts the mouse on card 5+i and drags card i there, so card 0 trades with 5,
        // card 1 with 6, and so on. The pause lets each swap's motion end before the next drag.
        for (int i = 0; i < 5; i++)
        {
            Engine.MousePosition = GameMauBinh.arrCard[5 + i].PosCard;
            Engine.Send(GameMauBinh.arrCard[i].gameObject, "OnMouseDrag");
            Engine.Send(GameMauBinh.arrCard[i].gameObject, "OnMouseUp");
            Engine.Run(0.5f);
        }
        Assert.Equal(E1, Ids());
        // Swapping sends the hand, and the last send carries the whole E1 order with isFinish
        // false.
        Assert.Equal(E1, Sent("FinishMauBinh").GetIntArray("Card"));
        Assert.False(Sent("FinishMauBinh").GetBool("isFinish"));
        // Once rearranged, each row is labelled by its hand type instead of BinhError.
        Assert.Equal(new[] { "Full_House", "One_Pair", "High_Card" }, Limbs());
    }

    [Fact]
    public void ASpecialHandShowsItsLabelOnEveryRow()
    {
        Dealt(SixPairs);
        Assert.Equal(new[] { "SixPairs", "SixPairs", "SixPairs" }, Limbs());
    }

    [Theory]
    [InlineData(4, 7, 40, 2, 47, 50, 8, 1, 16, 23, 15, 29, 34)]
    [InlineData(0, 8, 16, 24, 32, 40, 48, 4, 20, 36, 1, 13, 26)]
    [InlineData(8, 36, 43, 24, 48, 26, 15, 0, 2, 9, 41, 19, 22)]
    [InlineData(46, 0, 5, 51, 4, 47, 7, 44, 3, 49, 45, 10, 2)]
    public void AutoArrangeGivesAValidSplitOfTheSameCards(params int[] cards)
    {
        // Each row is a dealt hand, and the arrangement must keep the same cards in an order that
        // is not fouled.
        GameMauBinh game = Dealt(cards);
        game.ClickBtnAI();
        AValidSplitOf(cards);
    }

    [Fact]
    public void AutoArrangeLeadsWithAStraightWhoseRepeatedRanksAreCut()
    {
        int[] cards = { 11, 27, 42, 16, 36, 30, 50, 31, 20, 37, 35, 26, 4 };
        Dealt(cards).ClickBtnAI();
        AValidSplitOf(cards);
        // For this hand, the row at LimbsCard index 1 must come out a straight.
        Assert.Equal(RulesMauBinh.TypeLimbs.STRAIGHT, RulesMauBinh.CheckLimbsCard(RulesMauBinh.LimbsCard(GameMauBinh.arrCard, 1)));
    }

    [Fact]
    public void AutoArrangeGivesAValidSplitOfAnyHand()
    {
        GameMauBinh game = Dealt(E1);
        var random = new System.Random(13);
        // The loop runs on a worker task, so a search that never ends fails the test after 120000
        // ms instead of hanging it. The seed of 13 makes the 3000 hands repeatable.
        Task arrange = Task.Run(() =>
        {
            for (int n = 0; n < 3000; n++)
            {
                int[] cards = Enumerable.Range(0, 52).OrderBy(i => random.Next()).Take(13).ToArray();
                // The ids are written straight into the dealt cards, so each new hand is arranged
                // without dealing again.
                for (int i = 0; i < 13; i++) GameMauBinh.arrCard[i].IdCard = cards[i];
                game.ClickBtnAI();
                AValidSplitOf(cards);
            }
        });
        Assert.True(arrange.Wait(120000), "auto-arrange did not end");
    }

    /// <summary>The table holds a split that is not fouled, of the same cards, each showing its face.</summary>
    static void AValidSplitOf(int[] cards)
    {
        Assert.Equal(cards.OrderBy(i => i), Ids().OrderBy(i => i));
        // On failure the message lists the hand, so a failing case can be replayed.
        Assert.False(RulesMauBinh.CheckErr(GameMauBinh.arrCard), string.Join(",", cards));
        // arrImage is indexed by id + 1, matching the Deck sprite names.
        Assert.All(GameMauBinh.arrCard, c => Assert.Equal(GameMauBinh.arrImage[c.IdCard + 1], c.GetComponentInChildren<Image>().sprite));
    }

    [Fact]
    public void FinishingSendsAndAFouledHandAsksFirst()
    {
        GameMauBinh game = Dealt(E1);
        // A legal hand finishes on the first settle click. A second click sends the hand again
        // with isFinish false.
        game.ClickSettled();
        Assert.True(Sent("FinishMauBinh").GetBool("isFinish"));
        game.ClickSettled();
        Assert.False(Sent("FinishMauBinh").GetBool("isFinish"));

        game = Dealt(E2);
        // Requests from the earlier deal are cleared, so the null checks see only what the fouled
        // hand sends.
        GameServer.Requests.Clear();
        game.ClickSettled();
        // The fouled E2 hand opens the confirmation box instead of sending. Cancel sends nothing;
        // only OK after another settle sends the finish.
        Assert.Equal(Vector3.one, game.objBoxBinhLung.transform.localScale);
        Assert.Null(Sent("FinishMauBinh"));
        game.ClickBtnCancel_BoxBinhLung();
        Assert.Null(Sent("FinishMauBinh"));
        game.ClickSettled();
        game.ClickBtnOk_BoxBinhLung();
        Assert.True(Sent("FinishMauBinh").GetBool("isFinish"));

        // The server's finish list names order 1, the other player in slot 1, as done.
        Push("FinishMauBinh", "isFinishs", new[] { true }, "Order", new[] { 1 });
        Assert.Equal("Xếp xong", game.objPlayers[1].txtState.text);
    }

    [Fact]
    public void TheEndComparesTheRowsThenPaysAndResets()
    {
        GameMauBinh game = Dealt(E1);
        // The end event carries both hands by position in Order: E1 for order 0 and E2 for order
        // 1.
        Push("CompleteMauBinh", "Order", new[] { 0, 1 }, "Card", E1.Concat(E2).ToArray());
        // Rows are shown one at a time, so the first result reads one chi. The total of 6 chi and
        // the money appear after 12 more, and the table resets to ready after 9 more.
        Assert.Equal("Thắng 1 chi", game.objPlayers[0].txtResult.text);
        Engine.Run(12);
        Assert.Equal("Thắng 6 Chi", game.objPlayers[0].txtResult.text);
        Assert.Equal("+5.820", game.objPlayers[0].txtMoney.text);
        Assert.Equal("Thua -6 Chi", game.objPlayers[1].txtResult.text);
        Engine.Run(9);
        Assert.True(game.BtnReady.activeSelf);
        Assert.False(Shown(game.objPlayers[0].txtResult, game.objPlayers[0].txtMoney));
    }

    [Fact]
    public void ChatShowsOnTheSendersSeat()
    {
        GameMauBinh game = Created();
        Push("PlayerJoinRoom", "OrderPlayerJoin", 1, "IdPlayerJoin", other);
        Push("PlayerChatting", "ChatType", 0, "Order", 1, "ChatContent", 3);
        Assert.Equal("Chat/Emotion/3", game.objPlayers[1].imgChat.sprite.name);
        Push("PlayerChatting", "ChatType", 1, "Order", 1, "ChatContent", 4);
        Assert.Equal("Chat/SimpleText/4", game.objPlayers[1].imgChatSimple.sprite.name);
        Push("PlayerChatting", "ChatType", 2, "Order", 1, "ChatContent", "xin chào");
        Assert.Equal("xin chào", game.objPlayers[1].objShowChat.transform.GetComponentInChildren<ChatText>().txtChat.text);
        // After 4.5 the emotion image has timed out and is hidden.
        Engine.Run(4.5f);
        Assert.False(game.objPlayers[1].imgChat.gameObject.activeSelf);
    }

    [Fact]
    public void BuzzIsSentAndShown()
    {
        GameMauBinh game = Created();
        game.ClickBuzz();
        Assert.NotNull(Sent("BPlayerBuzz"));
        Push("BPlayerBuzz");
        Assert.True(game.effectBuzz.activeSelf);
    }

    [Fact]
    public void TheInfoBoxKicksAndBefriends()
    {
        GameMauBinh game = Created();
        Push("PlayerJoinRoom", "OrderPlayerJoin", 1, "IdPlayerJoin", other);
        Engine.Run(1);
        Assert.False(Shown(game.btnKick, game.btnAddFriend, game.btnRemoveFriend));
        game.objPlayers[1].ClickBtnAvarta();
        game.ClickBtnAvartar();
        Engine.Run(1);
        Assert.True(game.prefabInviteJoinRoom.boxInfoInGame.activeSelf);
        Assert.Equal(otherName, game.prefabInviteJoinRoom.txtName.text);
        Assert.True(Shown(game.btnKick));
        game.ClickBtnKickPlayer();
        // The kick names the seat order, 1 here.
        Assert.Equal(1, Sent("MauBinhKick").GetInt("IndexKick"));

        game.ClickBtn_AddFriend();
        Assert.Contains(other, Api.Friends[me]);
        game.ClickBtn_RemoveFriend();
        Assert.DoesNotContain(other, Api.Friends[me]);
        game.prefabInviteJoinRoom.OnCloseBoxInfoInGame();
        Assert.False(Shown(game.prefabInviteJoinRoom.txtName, game.prefabInviteJoinRoom.txtMoney, game.prefabInviteJoinRoom.imgAvatar, game.btnKick, game.btnAddFriend));

        Invites(game.prefabInviteJoinRoom);

        // A kick naming order 0, my own seat as host, marks me kicked, sends leave and returns to
        // ConnectRoom.
        Push("MauBinhKick", "IndexKick", 0);
        Assert.True(GameConfig.isBeKick);
        Assert.NotNull(Sent("MauBinhLeaveRoom"));
        Assert.Equal("ConnectRoom", Engine.CurrentScene);
    }

    [Fact]
    public void TheHostsSettingsAreSentAndTheServersApplied()
    {
        GameMauBinh game = Created();
        SettingControler setting = Find<SettingControler>();
        setting.ClictBtnSetting();
        setting.inputTextMoney.text = "5000";
        setting.inputTextPass.text = "pw";
        setting.ClickBtnNum3();
        setting.ClickBtnOk();
        Assert.Equal(5000, Sent("MauBinh_Setting").GetLong("Money"));
        Assert.Equal("pw", Sent("MauBinh_Setting").GetUtfString("Password"));
        Assert.Equal(3, Sent("MauBinh_Setting").GetInt("MaxMember"));
        // 5000000000 is outside the int range, so reading it back with GetLong shows the money
        // goes out as a long.
        setting.inputTextMoney.text = "5000000000";
        setting.ClickBtnOk();
        Assert.Equal(5000000000, Sent("MauBinh_Setting").GetLong("Money"));

        Push("SettingRoom", "IndexLock", new[] { 2 }, "Money", 5000L, "ChiAt", true, "IsGetRoomSetting", false);
        Assert.Contains(Engine.FindAll<SFSResponseOutGamePlay>(), p => p.txtMessage.text.StartsWith("Tiền cược: 5.000"));
        Assert.Contains("Bạn đã cài đặt thành công", Notices());
        Assert.Equal("5.000", game.txtMoneyRoom.text);
        Assert.True(game.txtChiAt.gameObject.activeSelf);
        Assert.True(game.objPlayers[2].IsLock);
    }

    [Fact]
    public void MoneyFromAnotherPlayerShowsItsPopup()
    {
        Created();
        MoneyReceived();
    }

    [Fact]
    public void LeavingAsksDuringARoundAndGoesToTheRoomStep()
    {
        GameMauBinh game = Dealt(E1);
        BoxExitController exit = Find<BoxExitController>();
        // Both exit buttons must sit directly under the exit box, since scaling that box is what
        // shows and hides them.
        Assert.All(new[] { exit.btnOk, exit.btnCancel }, b => Assert.Same(game.objBoxExit.transform, b.transform.parent));
        game.ShowBoxExit();
        Assert.Equal(Vector3.one, game.objBoxExit.transform.localScale);
        Assert.Null(Sent("MauBinhLeaveRoom"));
        game.ClickBtnOk_BoxExit();
        Assert.NotNull(Sent("MauBinhLeaveRoom"));
        Until(() => Engine.CurrentScene == "ConnectRoom");

        // The room scene brings its own exit box, whose OK sends another leave and goes home.
        // Clearing the requests first makes sure this leave is a new one.
        Until(() => Find<BoxExitController>() != null);
        GameServer.Requests.Clear();
        Find<BoxExitController>().ClickBtnOk();
        Engine.Step();
        Assert.NotNull(Sent("MauBinhLeaveRoom"));
        Assert.Equal("HomeOptionScene", Engine.CurrentScene);
    }

    [Fact]
    public void APlayerLeavingEmptiesTheSeatMovesTheHostAndCutsTheRound()
    {
        GameMauBinh game = Joined();
        // The other player, host at order 0, disconnects naming me, order 1, as host. Slot 3
        // empties and the ready button changes to imgButton4.
        Push("MauBinhDisconnect", "Host", 1, "Order", 0, "NumStartGame", 1);
        Assert.False(game.objPlayers[3].IsActive);
        Assert.True(game.objPlayers[0].IsHost);
        Assert.Equal("imgButton4", game.BtnReady.GetComponent<Image>().sprite.name);

        game = Dealt(E1);
        // During a dealt round, a disconnect cuts the round: ready returns and settle hides.
        Push("MauBinhDisconnect", "Host", 0, "Order", 1, "NumStartGame", 1);
        Assert.True(game.BtnReady.activeSelf);
        Assert.False(game.BtnSettled.activeSelf);
    }
}
