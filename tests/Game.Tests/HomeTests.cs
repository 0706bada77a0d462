/*
 * Checks the home screen after login. Each test registers a fresh player through the web API and
 * reaches home through Home, or through NewPlayerHome for the first-login flow. It then drives the
 * controller's click handlers and reads the UI, PlayerPrefs, the collected log, the API's request
 * list or the last message sent to the game server. The base class resets the API's event list,
 * failing routes and date before every test, so tests reshape them freely before calling Home.
 * OnlyEvents replaces the event list outright.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    string name;
    string id;

    public HomeTests()
    {
        // Each test gets its own registered player, so API data written for it stays apart from
        // other tests.
        name = UniqueName("home");
        id = NewPlayer(name);
    }

    void OnlyEvents(params string[] json)
    {
        // Replaces the event list rather than adding to it. The base class restores the default
        // list before the next test.
        Api.Events.Clear();
        Api.Events.AddRange(json.Select(j => JsonNode.Parse(j).AsObject()));
    }

    /// <summary>The player of a first login, after the register box, at the welcome.</summary>
    HomeSceneController NewPlayerHome()
    {
        // The flag set before loading is what brings up the first-login box. The scene is loaded
        // directly because both callers have already signed in through Home.
        Global.isNewPlayer = true;
        Engine.LoadScene("HomeOptionScene");
        Engine.Run(1);
        return Find<HomeSceneController>();
    }

    [Fact]
    public void TheHeaderShowsThePlayer()
    {
        // Stats under game key 1 are written into the API's player record before login and come
        // back as the profile's first GameResult.
        Api.Players[id]["game"]["1"] = new JsonObject { ["score"] = 5L, ["numberofwin"] = 4, ["numberoflose"] = 3, ["numberofdraw"] = 2, ["numberofgiveup"] = 1 };
        HomeSceneController home = Home(id);
        UserInformationModel profile = QuaviNixControlLibs.getInstance().getUserInformation();
        Assert.Equal(name, profile.UserName);
        Assert.Equal(new[] { 5, 4, 3, 2, 1 }, new[] { profile.GameResult[0].score, profile.GameResult[0].numberWin, profile.GameResult[0].numberLose, profile.GameResult[0].numberDraw, profile.GameResult[0].numberGiveup });
        Assert.Equal(name, home.textUserName.text);
        // Money is grouped with dots, so the starting balance shows as 500.000.
        Assert.Equal("500.000", home.textMoneyUser.text);
        Assert.Equal("1", home.textMailUnread.text);
        Assert.True(home.textMailUnread.transform.parent.gameObject.activeSelf);
        Assert.Equal("Avatar/1", home.imgAvatarUser.sprite.name);
        Assert.Equal(name, GameConfig.User.UserName);
    }

    [Fact]
    public void ANewPlayerIsWelcomedWithTheMoneyEffectThenTheEvents()
    {
        Home(id);
        // The first Home has already fetched events, and from here every event request fails.
        Api.Failing.Add("GET quavinix/event");
        HomeSceneController home = NewPlayerHome();
        Assert.True(home.objFirstLogin.activeSelf);
        // Seeding the shown money with 1.000 makes the expected 501.000 differ from the plain
        // 500.000 balance.
        home.textMoneyUser.text = "1.000";
        home.OnClickOkFirstLogin();
        Engine.Run(1);
        Assert.False(home.objFirstLogin.activeSelf);
        Assert.Equal("501.000", home.textMoneyUser.text);
        // One request comes from the first Home and one from after the welcome closes. The failing
        // one is still counted.
        Assert.Equal(2, Api.Requests.Count(r => r == "GET quavinix/event"));
    }

    [Fact]
    public void TheHomeEventsShowOneAfterAnother()
    {
        HomeSceneController home = Home(id);
        Assert.True(home.objEventQuaviNix.activeSelf);
        Assert.Equal("http://gameapi.example/banner/welcome.png", home.imgEvenQuaviNix.sprite.name);

        // Closing the banner reports the event to the game server with its id, type and the
        // player's id and name.
        home.OnClickCloseEventQuavinix();
        Assert.Equal(id, Sent("EventInGame").GetUtfString("IdUser"));
        Assert.Equal(1, Sent("EventInGame").GetInt("EventID"));
        Assert.Equal(1, Sent("EventInGame").GetInt("EventType"));
        Assert.Equal(name, Sent("EventInGame").GetUtfString("UserName"));
        // After 2 s the banner is hidden and the day-of-week panel shows day 2 with 20.000.
        Engine.Run(2);
        Assert.False(Shown(home.objEventQuaviNix, home.imgEvenQuaviNix));
        Assert.True(home.eventDayOfWeek.gameObject.activeSelf);
        Assert.Equal("2", home.eventDayOfWeek.txtDay.text);
        Assert.Equal("20.000", home.eventDayOfWeek.txtMoney.text);
    }

    [Theory]
    [InlineData("VONGQUAY")]
    [InlineData("CAOBAI")]
    public void TheWheelAndThreeCardEventsOpenTheirPanels(string key)
    {
        // A single type 3 event, whose game key alone selects which panel opens.
        OnlyEvents("{\"id\":7,\"ishome\":1,\"gametype\":3,\"gamekey\":\"" + key + "\"}");
        HomeSceneController home = Home(id);
        Assert.Equal(key == "VONGQUAY", home.eventSpinner.gameObject.activeSelf);
        Assert.Equal(key == "CAOBAI", home.eventThreeCard.gameObject.activeSelf);
    }

    [Fact]
    public void ANewPlayerSeesTheCtvBannerUntilClosed()
    {
        OnlyEvents("{\"id\":5,\"ishome\":1,\"gametype\":3,\"gamekey\":\"CTV\",\"image\":\"http://gameapi.example/banner/ctv.png\"}",
            "{\"id\":1,\"ishome\":1,\"gametype\":1,\"image\":\"http://gameapi.example/banner/welcome.png\"}");
        // A returning player gets the welcome banner but not the CTV one.
        HomeSceneController returning = Home(id);
        Assert.False(Shown(returning.imgEvenQuaviNixCTV));
        Assert.True(returning.objEventQuaviNix.activeSelf);
        HomeSceneController home = NewPlayerHome();
        // After the welcome is confirmed, the CTV panel shows and the new-player flag is cleared.
        home.OnClickOkFirstLogin();
        Engine.Run(1);
        Assert.True(home.objEventQuaviNixCTV.activeSelf);
        Assert.False(Global.isNewPlayer);
        home.OnClickCloseEventQuavinixCTV();
        Assert.False(Shown(home.objEventQuaviNixCTV, home.imgEvenQuaviNixCTV));
    }

    [Fact]
    public void TheDailyGiftSpinsTheWheelOnSaturdayAndDealsThreeCardsOnSunday()
    {
        HomeSceneController home = Home(id);
        // The API's date decides the gift. This date is a Saturday, so the wheel spins.
        Api.Today = new DateTime(2026, 12, 19);
        home.eventSpinner.wheel.transform.localEulerAngles = new Vector3(0, 0, 1);
        home.OnClickPlayQuavinixEvent();
        // The wheel starts 1 degree off and still ends on a multiple of 45 degrees.
        Assert.Equal(0, home.eventSpinner.wheel.transform.localEulerAngles.z % 45);

        // A Sunday date deals three cards instead.
        Api.Today = new DateTime(2026, 12, 20);
        home.StartThreeCard();
        // Each card sprite name has a five-character prefix before its number. The three numbers
        // must differ and lie in 1 to 52.
        int[] cards = home.eventThreeCard.imgCards.Select(i => int.Parse(i.sprite.name.Substring(5))).ToArray();
        Assert.Equal(3, cards.Distinct().Count());
        Assert.All(cards, c => Assert.InRange(c, 1, 52));
    }

    [Fact]
    public void AFailedGiftCheckFlashesThePanelsLastChildForASecond()
    {
        HomeSceneController home = Home(id);
        home.OnClickPlayQuavinixEvent();
        // A second play on the same day fails the check and shows the spinner's last child as a
        // notice.
        home.OnClickPlayQuavinixEvent();
        Transform notice = home.eventSpinner.transform.GetChild(home.eventSpinner.transform.childCount - 1);
        Assert.True(notice.gameObject.activeSelf);
        // The notice hides again within 1.1 s.
        Engine.Run(1.1f);
        Assert.False(notice.gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingAGameKeepsItAsTheLastGameAndGoesToTheRoomStep()
    {
        HomeSceneController home = Home(id);
        home.OnClickSelectGame(4);
        Until(() => Engine.CurrentScene == "ConnectRoom");
        // The chosen kind is kept both in GameConfig and in PlayerPrefs under LastGame.
        Assert.Equal(4, GameConfig.GameKind);
        Assert.Equal(4, PlayerPrefs.GetInt("LastGame"));

        home = Home(id);
        Assert.Equal("IconGame/4", home.imgLastGame.sprite.name);
        // Zeroing the kind shows that the last-game button restores 4 from what was saved.
        GameConfig.GameKind = 0;
        home.OnClickSelectLastGame();
        Until(() => Engine.CurrentScene == "ConnectRoom");
        Assert.Equal(4, GameConfig.GameKind);
    }

    [Fact]
    public void ThePanelsAndBoxesOpenAndClose()
    {
        HomeSceneController home = Home(id);
        var all = home.transform.parent.GetComponent<AllSceneController>();
        Action[] buttons = { home.OnClickFriendButton, home.OnClickEventButton, home.OnClickProfileButton, () => home.OnClickItemInBoxOther(0), home.OnClickShoppingButton };
        // Each button must leave exactly one of the seven scenes active, at these indexes.
        int[] panels = { 1, 2, 4, 5, 6 };
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i]();
            Assert.Equal(new[] { panels[i] }, Enumerable.Range(0, 7).Where(p => all.scenes[p].activeSelf));
        }
        ShopingSceneController.shopShow = 0;
        home.OnClickEventCTV();
        Assert.Equal(1, ShopingSceneController.shopShow);

        var box = new GameObject("box");
        box.AddComponent<Image>();
        // The setting box toggles: opening shows child 0 at y 0.83, and a second click hides it at
        // y 9.4.
        home.OnClickSettingButton(box);
        Assert.True(box.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0.83f, box.transform.position.y);
        home.OnClickSettingButton(box);
        Assert.False(box.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(9.4f, box.transform.position.y);

        var tween = new GameObject("other").AddComponent<TweenPosition>();
        tween.to = new Vector3(0, 5, 0);
        // The other box moves to its tween's target y 5 when opened and back to 0 when closed.
        home.OnClickOtherBox(tween.gameObject);
        Assert.True(tween.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(5, tween.transform.localPosition.y);
        home.OnClickOtherBox(tween.gameObject);
        Assert.False(tween.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, tween.transform.localPosition.y);

        // Send-coin hides the box on the first click. After a second click, closing the popup
        // hides it too.
        home.OnClickSendCoinButton(box);
        Assert.False(box.activeSelf);
        home.OnClickSendCoinButton(box);
        home.OnClickClosePopup(box);
        Assert.False(box.activeSelf);
    }

    [Fact]
    public void TheSettingsFlipAndLinkAndLogOut()
    {
        HomeSceneController home = Home(id);
        // All setting toggles start on with a fresh prefs file.
        Assert.True(home.listToggleSetting.All(t => t.isOn));
        // Item 0 flips the Sound pref between 0 and 1 and swaps its sprite to match.
        home.OnClickItemInSettingBox(0);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("off", home.listToggleSetting[0].targetGraphic.GetComponent<Image>().sprite.name);
        home.OnClickItemInSettingBox(0);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("on", home.listToggleSetting[0].targetGraphic.GetComponent<Image>().sprite.name);

        // Items 3, 4 and 6 open pages or mail. The engine only logs these, so the test reads the
        // log.
        home.OnClickItemInSettingBox(3);
        home.OnClickItemInSettingBox(4);
        home.OnClickItemInSettingBox(6);
        Assert.Contains("OpenURL http://studio.example/", Log);
        Assert.Contains("OpenURL http://studio.example/notify", Log);
        Assert.Contains("SendMail to support@studio.example: Hỗ Trợ QuaviNix", Log);

        // Item 5 logs out: back to login with the server connection closed, and a restart then
        // stays on the login scene for 3 s.
        home.OnClickItemInSettingBox(5);
        Until(() => Engine.CurrentScene == "OptionLogin");
        Assert.False(SmartFoxConnection.Connection.IsConnected);
        Engine.Reset();
        Engine.LoadScene("OptionLogin");
        Engine.Run(3);
        Assert.Equal("OptionLogin", Engine.CurrentScene);
    }

    [Fact]
    public void SendingCoinsChecksTheAmountAndTheRecipient()
    {
        HomeSceneController home = Home(id);
        var box = new GameObject("confirm");
        // Fills both inputs, runs the handlers a player would trigger, and returns the confirm
        // box's second child text.
        string Confirm(string to, string money)
        {
            home.inputName.text = to;
            home.inputMoney.text = money;
            home.OnFinishEditMoney();
            home.OnClickSendMoney(box);
            return box.transform.GetChild(1).GetComponent<Text>().text;
        }
        Assert.Equal("Bạn không thể tặng cho chính mình", Confirm(name, "25000"));
        Assert.Equal("Số tiền tặng phải là bội số của 1000", Confirm("friend", "2500"));
        Assert.Equal("Bạn có chắc chắn muốn tặng 25.000 cho friend không?", Confirm("friend", "25000"));
        home.OnFinishEditMoney();

        // Submitting sends the recipient under OrderPlayer with my name and the amount, then
        // clears both inputs.
        home.OnClickSubmitSendMoney(box);
        Assert.Equal("friend", Sent("SendMoneyToUser").GetUtfString("OrderPlayer"));
        Assert.Equal(name, Sent("SendMoneyToUser").GetUtfString("UserName"));
        Assert.Equal(25000, Sent("SendMoneyToUser").GetLong("Money"));
        Assert.Equal("", home.inputName.text + home.inputMoney.text);
    }

    [Fact]
    public void TheFriendsListIsFetchedAtHome()
    {
        string friend = UniqueName("f");
        // The friend request is made through the API before login, so Home's fetch lists it.
        QuaviNixControlLibs.getInstance().putRequestFriend(id, NewPlayer(friend), (ok, json) => { }, null);
        Home(id);
        Assert.Equal(new[] { friend }, QuaviNixControlLibs.getInstance().getListFriends().Select(f => f.UserName));
    }

    [Fact]
    public void FreeCoinsTakeAnotherPlayersCode()
    {
        string referrer = UniqueName("ref");
        string referrerId = NewPlayer(referrer);
        HomeSceneController home = Home(id);
        FreeBcoin free = home.GetComponentInChildren<FreeBcoin>();
        // The panel is switched on by hand before use, and its id text shows the player name.
        free.gameObject.SetActive(true);
        Assert.Equal(name, free.txtID.text);

        free.GetFreeBcoin();
        Assert.Equal("Vui lòng nhập Mã Giới Thiệu!", free.txtMessage.text);
        Assert.True(free.boxFail.activeSelf);
        free.OnClickCloseBoxFail();
        Assert.False(free.boxFail.activeSelf);

        free.inputField.text = referrer;
        // A failing API route makes a filled-in code fail too. Clearing the route lets the same
        // code succeed.
        Api.Failing.Add("POST quavinix/user/introduced");
        free.GetFreeBcoin();
        Assert.True(free.boxFail.activeSelf);
        free.OnClickCloseBoxFail();
        Api.Failing.Clear();
        free.GetFreeBcoin();
        // Success shows the referrer's name and sends the game server the referrer's id and my
        // name.
        Assert.Equal(referrer, free.GetComponentInChildren<BoxSuccesCTV>().txtUsername.text);
        Assert.Equal(referrerId, Sent("QuaviNixCTVID").GetUtfString("IdUser"));
        Assert.Equal(name, Sent("QuaviNixCTVID").GetUtfString("UserName"));

        // Back reloads home, so after one step a new controller replaces the old one.
        free.OnClickBackButton();
        Engine.Step();
        Assert.Equal("HomeOptionScene", Engine.CurrentScene);
        Assert.NotSame(home, Find<HomeSceneController>());
    }
}
