/*
 * Checks the rules under the features of FeatureTests: later and first launches, statuses that
 * allow no show, the no-ads message's lifetime, banner resend timing with its 150 pause,
 * time-scale handling around interstitials and replies, transitions with no ad, gift rewards by
 * status, today's purchase key and state-reply callbacks. The plugin's answers are queued and
 * reach the game only at the start of the next frame, so each check on a reply's effect follows an
 * Engine.Run.
 */
using System;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rules and branches that the features in FeatureTests rest on.
/// </summary>
public class BranchTests : Scene
{
    [Fact]
    public void Start_LaterLaunchShowsTheUiAtOnceAndABannerSwitchAddsTheRotator()
    {
        Sdk.isFirstStartGame = false;
        var init = StartScene();
        Engine.Run(0.02f);
        Assert.True(UiShown(init));
        Assert.Empty(Calls);

        Sdk.isFirstStartGame = true;
        Status("126", "2");
        StartScene();
        // Run(2.7f) plays 135 frames, the first-launch wait that FeatureTests uses, by which time
        // status 2 for 126 has added a NewBannerStyle.
        Engine.Run(2.7f);
        Assert.True(UnityEngine.Object.FindObjectOfType<NewBannerStyle>() != null);
    }

    [Fact]
    public void Statuses_ThatDontAllowShowNothing()
    {
        Status("117", "2");
        Status("56", "3");
        Sdk.InsertAD_02();
        Sdk.OpenBanner();
        Sdk.GetDoubleSpeed();
        Sdk.Video_Gem500(null);
        Assert.Empty(Calls);
    }

    [Fact]
    public void NoVideo_ShowsTheNoAdsMessageUntilItGoes()
    {
        Status("53", "3");
        Sdk.InsertAD_10("51");
        Sdk.AddEnemy("2");
        Sdk.TrebleExp(null, 0);
        Assert.Equal(3, Rename("Canvas_NoADs(Clone)", "shown"));
        // Run(1.7f) plays 85 frames and Run(0.2f) 10 more, so each message outlives 1.7 s and is
        // gone by 1.9 s.
        Engine.Run(1.7f);
        Assert.Equal(3, Rename("shown", "still shown"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("still shown"));
    }

    /// <summary>
    /// GameObject.Find returns the first active match, so renaming each one found reaches the next,
    /// and the count returned is how many there were; name and newName must differ, or the loop
    /// never ends.
    /// </summary>
    static int Rename(string name, string newName)
    {
        var n = 0;
        for (; GameObject.Find(name) is GameObject o; n++)
            o.name = newName;
        return n;
    }

    [Fact]
    public void BannerRotation_ResendsAtTheRepliedInterval()
    {
        Status("104", "1");
        U3dPlugin.TimeInterval = "10";
        Sdk.gameObject.AddComponent<NewBannerStyle>().ForUnityCallSDK();

        // 11.2 s fits the first send and one resend 10 s later, but not a second resend.
        Engine.Run(11.2f);

        Assert.Equal(new[] { "104", "104" }, Calls);
    }

    [Fact]
    public void BannerRotation_Reply150PausesResendsFor60Seconds()
    {
        Status("104", "1");
        Sdk.gameObject.AddComponent<NewBannerStyle>().ForUnityCallSDK();
        Engine.Run(1.1f);
        Assert.Single(Calls);

        Reply("150");
        // A 150 reply holds resends for about 60 s: none by 59 s and one by 61 s, then the usual
        // rotation gives the next within 31 s more.
        Engine.Run(59);
        Assert.Single(Calls);
        Engine.Run(2);
        Assert.Equal(2, Calls.Length);
        Engine.Run(31);
        Assert.Equal(3, Calls.Length);

        Reply("150");
        Sdk.cancleReactiveBanner();
        Engine.Run(62);
        Assert.Equal(3, Calls.Length);
    }

    [Fact]
    public void BannerRotation_ZeroIntervalSendsOnceWhenThePauseEnds()
    {
        Status("104", "1");
        U3dPlugin.TimeInterval = "0";
        Sdk.gameObject.AddComponent<NewBannerStyle>().ForUnityCallSDK();
        Engine.Run(1.1f);
        Reply("150");
        Engine.Run(62);
        Assert.Equal(new[] { "104", "104" }, Calls);
    }

    [Fact]
    public void InsertAd09_SlowsScene2UntilTheAdEnds()
    {
        SceneManager.LoadScene(2);
        Sdk.InsertAD_09();
        Assert.Equal(1, Time.timeScale);

        Status("106", "1");
        Master.Gameplay.currentTimeScale = 2;
        // currentTimeScale 2 keeps the restored scale apart from the default 1: 0.0001 holds until
        // the next frame delivers the queued reply.
        Sdk.InsertAD_09();
        Assert.Equal(0.0001f, Time.timeScale);
        Engine.Run(0.02f);
        Assert.Equal(2, Time.timeScale);
    }

    [Fact]
    public void Replies115And102_RestoreTheTimeScaleUnlessTheLastCallWas105()
    {
        UnityCallSDK.U3dCallSDK("103");
        Time.timeScale = 0.5f;
        Reply("115");
        Assert.Equal(1, Time.timeScale);

        UnityCallSDK.U3dCallSDK("105");
        Time.timeScale = 0.5f;
        // After a 105 call, the 102 reply leaves the scale at 0.5 and brings a 109 show; a later
        // 115 still restores 1.
        Reply("102");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(new[] { "103", "105", "109" }, Calls);
        Reply("115");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LoadingAd_WithNoAdTheTransitionContinuesAtOnce()
    {
        Make("Transition").AddComponent<Transition>();
        int half = 0, complete = 0;

        Sdk.InsertAD_08(() => half++, 0.2f, 0.6f, () => complete++);
        // Delay 0.2 and time 0.6 put onHalfComplete at 0.2 + 0.3 = 0.5 s and onComplete at 0.8 s:
        // 24 frames reach neither, 2 more (0.52 s) reach only the half, and 16 more (0.84 s) reach
        // both.
        Engine.Run(0.48f);
        Assert.Equal((0, 0), (half, complete));
        Engine.Run(0.04f);
        Assert.Equal((1, 0), (half, complete));
        Engine.Run(0.32f);
        Assert.Equal((1, 1), (half, complete));
        Assert.Empty(Calls);
    }

    [Theory]
    [InlineData(true, "2", 1000, 40000)]
    [InlineData(false, "1", 20, 1000)]
    [InlineData(false, "3", 1000, 40000)]
    public void GiftButtons_RewardByStatus(bool login, string status, int gem, int star)
    {
        var closed = false;
        Status(login ? "8" : "9", status);

        if (login)
            Sdk.GetLoginGiftButton(() => closed = true);
        else
            Sdk.GetLuckyGiftButton(() => closed = true);
        Engine.Run(0.02f);

        Assert.Equal((gem, star, true), (Master.Stats.Gem, Master.Stats.Star, closed));
    }

    [Theory]
    [InlineData("14", "2", 0, 40000)]
    [InlineData("14", "0", 0, 0)]
    [InlineData("15", "1", 100, 0)]
    [InlineData("15", "3", 2000, 0)]
    public void MenuGifts_CloseAndRewardByStatus(string id, string status, int gem, int star)
    {
        var menu = Make("Menu").AddComponent<UIMenu>();
        menu.XingxingGift = Make("Star");
        menu.ZuanshiGift = Make("Gem");
        Status(id, status);

        Reply(id);

        Assert.Equal((gem, star), (Master.Stats.Gem, Master.Stats.Star));
        Assert.False((id == "14" ? menu.XingxingGift : menu.ZuanshiGift).activeInHierarchy);
    }

    [Fact]
    public void BuyMoney_WithTodaysKeySetWaitsForTheReply()
    {
        PlayerPrefs.SetInt(DateTime.Now.ToShortDateString() + "600", 1);
        var bought = 0;
        Sdk.BuyMoney(() => bought++, "600");
        // With today's key set, the callback does not run at the call; the 55 reply runs it once.
        Assert.Equal(0, bought);
        Reply("55");
        Assert.Equal(1, bought);
    }

    [Fact]
    public void StateReply_RunsOnlyTheLatestCallbackForItsIdOnce()
    {
        var runs = "";
        UnityCallSDK.SendQueryStateID("126", m => runs += "a");
        UnityCallSDK.SendQueryStateID("126", m => runs += "b");
        _ = Sdk;

        // Run(0.04f) plays two frames, so a reply delivered in either of them is counted.
        Engine.Run(0.04f);

        Assert.Equal("b", runs);
    }
}
