/*
 * Calls the web API client directly and checks both its parsed results and the player store kept
 * in Api. Each test registers its own uniquely named player and opens its home screen, whose
 * MonoBehaviour is the context most calls take. Get turns a callback call into a blocking one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The web API calls that no screen in the files makes, each reaching the stand-in.</summary>
public class WebApiCallTests : GameTest
{
    readonly QuaviNixControlLibs api = QuaviNixControlLibs.getInstance();
    readonly string name = UniqueName("api");
    readonly string id;
    readonly MonoBehaviour context;

    public WebApiCallTests()
    {
        id = NewPlayer(name);
        context = Home(id);
    }

    /// <summary>
    /// The callback asserts success and keeps the reply, and Until waits for it, so a failed call
    /// fails the test inside the callback.
    /// </summary>
    JSON Get(System.Action<System.Action<bool, JSON>> call)
    {
        JSON reply = null;
        call((ok, json) => { Assert.True(ok); reply = json; });
        Until(() => reply != null);
        return reply;
    }

    [Fact]
    public void ProfileRanksAndEventsComeFromTheServer()
    {
        Assert.Equal("3", Get(cb => api.PostUserInformation(id, "3", (ok, j) => cb(ok, j))).ToString("avatar"));
        // The avatar is sent as the string "3" and stored on the server as the number 3.
        Assert.Equal(3, (int)Api.Players[id]["avatar"]);

        // This money is set high enough for the riches list to put this player first, and a score
        // under game key "1" becomes the top master's UserLevel.
        Api.Players[id]["money"] = 90000000L;
        Get(cb => api.GetListTopRiches((ok, j) => cb(ok, j), context));
        Assert.Equal(id, api.getTopRiches()[0].UserId);
        Assert.Equal(90000000, api.getTopRiches()[0].UserMoney);
        Api.Players[id]["game"]["1"]["score"] = 99999L;
        Get(cb => api.GetListTopMaster(1, (ok, j) => cb(ok, j), context));
        Assert.Equal(name, api.getTopMaster()[0].UserName);
        Assert.Equal(99999, api.getTopMaster()[0].UserLevel);

        JSON[] events = null;
        // GetListEvent hands back an array rather than a single JSON, so it is awaited here and
        // not through Get.
        api.GetListEvent((ok, list) => events = list, context);
        Until(() => events != null);
        Assert.Equal(Api.Events.Count, events.Length);
    }

    [Fact]
    public void FriendsAreAddedAndRemoved()
    {
        string friend = NewPlayer(UniqueName("f"));
        Get(cb => api.putRequestFriend(id, friend, (ok, j) => cb(ok, j), context));
        Get(cb => api.GetListFriends(id, (ok, j) => cb(ok, j), context));
        Assert.Equal(new[] { friend }, api.getListFriends().Select(f => f.UserId));
        Get(cb => api.PostDeleteFriend(id, friend, (ok, j) => cb(ok, j), context));
        Get(cb => api.GetListFriends(id, (ok, j) => cb(ok, j), context));
        Assert.Empty(api.getListFriends());
    }

    [Fact]
    public void MailIsListedReadAndDeleted()
    {
        Get(cb => api.GetListMails(id, (ok, j) => cb(ok, j), context));
        // A new player starts with exactly one mail, unread as "0".
        UserMailModel mail = Assert.Single(api.getUserMail());
        Assert.Equal("0", mail.MailIsRead);
        Get(cb => api.PostReadMail(mail.MailId, id, (ok, j) => cb(ok, j), context));
        Get(cb => api.GetListMails(id, (ok, j) => cb(ok, j), context));
        Assert.Equal("1", api.getUserMail()[0].MailIsRead);
        Get(cb => api.PostDeleteMail(mail.MailId, id, (ok, j) => cb(ok, j), context));
        Get(cb => api.GetListMails(id, (ok, j) => cb(ok, j), context));
        Assert.Empty(api.getUserMail());
    }

    [Fact]
    public void AReferralCodeIsTakenOnceAndACardPaymentIsNotPaid()
    {
        string referrer = UniqueName("r");
        string referrerId = NewPlayer(referrer);
        // The first claim for this referrer succeeds and names the referrer's id under
        // email.externalid, and a second claim for the same pair fails.
        JSON first = Get(cb => api.PostGetBCoinFree(referrer, id, (ok, j) => cb(ok, j)));
        Assert.True(first.ToBoolean("success"));
        Assert.Equal(referrerId, first.ToJSON("email").ToString("externalid"));
        Assert.False(Get(cb => api.PostGetBCoinFree(referrer, id, (ok, j) => cb(ok, j))).ToBoolean("success"));

        bool called = false;
        // The card payment is recorded as a request, but its callback is not called and the
        // balance stays at the starting 500000.
        api.PostBuyBCoinByCard("VIETTEL", "123", "456", id, (ok, j) => called = true);
        Assert.Contains("POST quavinix/payment/card", Api.Requests);
        Assert.False(called);
        Assert.Equal(500000L, (long)Api.Players[id]["money"]);
    }
}
