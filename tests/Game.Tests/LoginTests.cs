/*
 * Drives the login scene through its start-up version check, device-based play, registration and
 * the quit and hotline boxes. Assertions read the test doubles Api.Requests, Api.Version and
 * GameServer, plus PlayerPrefs and the static Global, ServerDefine and GameConfig values. Each
 * test starts from Login, and error paths are read back through FailText.
 */
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests : GameTest
{
    LoginOptionController Login()
    {
        // Loading alone is not enough: running the engine for 1 lets the start-up version request
        // and its reply be handled before the controller is found and checked.
        Engine.LoadScene("OptionLogin");
        Engine.Run(1);
        return Find<LoginOptionController>();
    }

    static string FailText(LoginOptionController login)
    {
        // Asserting the box is active first keeps a stale message in a hidden box from passing.
        // The text is read from the box's second child.
        Assert.True(login.boxFail.activeSelf);
        return login.boxFail.transform.GetChild(1).GetComponent<Text>().text;
    }

    [Fact]
    public void StartUpShowsTheVersionAndKeepsTheServerSettings()
    {
        // Clearing the server name first shows that start-up fills it in, so the later localhost
        // check cannot pass on a value left over from another test.
        ServerDefine.SERVER_NAME = null;
        LoginOptionController login = Login();
        Assert.Equal("2.0.0", login.textVersionGame.text);
        Assert.Contains("GET quavinix/version", Api.Requests);
        Assert.Equal("localhost", ServerDefine.SERVER_NAME);
        Assert.Equal("QuaviNix", ServerDefine.ZONE);
        Assert.Equal("http://studio.example/notify", Global.NOTIFY_URL);
        Assert.True(Global.IsActiveIAP && Global.IsActiveSMS && Global.IsActiveCard);
        Assert.False(login.boxFail.activeSelf);
    }

    [Theory]
    [InlineData(3, false, "Bạn cần update game để chơi")]
    [InlineData(2, true, "Mất kết nối server, \n vui lòng kiểm tra mạng.")]
    public void AVersionAboveTwoOrAFailedCallStopsAtTheErrorBox(int version, bool failing, string text)
    {
        Api.Version["version"] = version;
        if (failing) Api.Failing.Add("GET quavinix/version");
        Assert.Equal(text, FailText(Login()));
    }

    [Fact]
    public void PlayNowOpensRegisterForANewDeviceAndLogsInAKnownOne()
    {
        LoginOptionController login = Login();
        // With no player yet tied to DeviceId, playing now fills in the device ID and opens
        // registration instead of logging in.
        login.OnPlayNow();
        Engine.Run(1);
        Assert.Equal(DeviceId, login.txtDeviceID.text);
        Assert.True(login.boxRegiter.activeSelf);

        // Registering a player under the same device ID turns the same button into a direct login
        // that ends in the home scene.
        NewPlayer(UniqueName("known"), DeviceId);
        login.OnPlayNow();
        Until(() => Engine.CurrentScene == "HomeOptionScene");
    }

    [Theory]
    [InlineData("")]
    [InlineData("abc")]
    [InlineData("1abc")]
    [InlineData("ab cd")]
    public void RegisterRefusesABadName(string name)
    {
        LoginOptionController login = Login();
        // A fresh InputField carries each bad name, so the click reads only the name given here:
        // empty, three letters, a leading digit, or a space inside.
        login.OnClickRegiter(new GameObject().AddComponent<InputField>().With(name));
        Assert.StartsWith("Tên bao gồm 4 đến 16 chữ và số", FailText(login));
        // No user POST among the POST requests shows the name was refused before any registration
        // call.
        Assert.DoesNotContain("POST quavinix/user", Api.Requests.FindAll(r => r.StartsWith("POST")));
    }

    [Fact]
    public void RegisterRefusesATakenNameAndLogsInANewPlayer()
    {
        string taken = UniqueName("taken");
        NewPlayer(taken);
        LoginOptionController login = Login();
        login.OnPlayNow();
        Engine.Run(1);
        login.OnClickRegiter(new GameObject().AddComponent<InputField>().With(taken));
        Assert.Equal("Tên đã có người sử dụng, vui lòng chọn tên khác.", FailText(login));

        // Closing the error box hides only that box, and registration stays open, so a second name
        // can be tried without starting over.
        login.OnClickCloseBoxRegiter(login.boxFail);
        Assert.False(login.boxFail.activeSelf);
        Assert.True(login.boxRegiter.activeSelf);

        string name = UniqueName("n");
        login.OnClickRegiter(new GameObject().AddComponent<InputField>().With(name));
        Until(() => Find<HomeSceneController>() != null);
        Assert.True(Global.isNewPlayer);
        Assert.Equal(name, GameConfig.User.UserName);
    }

    [Fact]
    public void LoggingInKeepsThePlayerAndConnectsToTheGameServer()
    {
        string name = UniqueName("p");
        string id = NewPlayer(name);
        // The checks below cover what logging in leaves behind: the saved login prefs, the user
        // data, the user PUT, and the login sent to the game server.
        Home(id);
        Assert.Equal(1, PlayerPrefs.GetInt("LoginFB"));
        Assert.Equal(id, PlayerPrefs.GetString("ExternalID"));
        Assert.Equal(id, Utility.DataUser.GetUtfString("IdUser"));
        Assert.Equal(name, Utility.DataUser.GetUtfString("UserName"));
        Assert.Equal(1, Utility.DataUser.GetInt("IdAvatar"));
        Assert.Contains("PUT quavinix/user", Api.Requests);
        Assert.Equal(id, GameConfig.User.IdUser);
        Assert.Equal(name, GameConfig.User.UserName);
        Assert.Equal("localhost", GameServer.Host);
        Assert.Equal("QuaviNix", GameServer.Zone);
        Assert.Equal(name, Sent("login").GetUtfString("UserName"));
    }

    [Fact]
    public void ASecondStartWithTheSamePlayerPrefsGoesHomeByItself()
    {
        NewPlayer(UniqueName("again"), DeviceId);
        LoginOptionController login = Login();
        login.OnPlayNow();
        Until(() => Engine.CurrentScene == "HomeOptionScene");

        // The second Login makes no OnPlayNow call, so reaching home again rests on what the first
        // run stored and Reset leaves in place.
        Engine.Reset();
        Login();
        Until(() => Engine.CurrentScene == "HomeOptionScene");
    }

    [Fact]
    public void TheBoxesOpenCloseQuitAndCall()
    {
        Api.Version["version"] = 3;
        LoginOptionController login = Login();
        // Escape is read on the next frame, so one engine step comes before the quit box is
        // expected.
        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(login.prefabSFSResponse.activeSelf);
        login.OnClickCancleQuit();
        Assert.False(login.prefabSFSResponse.activeSelf);

        login.OnClickCloseBoxRegiter(login.boxFail);
        Assert.Contains("OpenURL http://gameapi.example/download", Log);
        login.MakeCallHotLine();
        Assert.Contains("OpenURL tel://0900000000", Log);
        login.OnClickQuitGame();
        Assert.True(Engine.QuitRequested);
    }
}

static class InputFieldText
{
    /// <summary>
    /// Returns the same field, so a fresh InputField can be filled and passed in one expression.
    /// </summary>
    public static InputField With(this InputField field, string text)
    {
        field.text = text;
        return field;
    }
}
