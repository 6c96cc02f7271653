/*
 * Runs each feature of the game's scripts end to end: the start scene, banner rotation and slots,
 * the plugin bridge, interstitials, the loading ad, rewarded videos, gifts, the company name,
 * switch-driven buttons, quitting, timed messages, the tutorial and a rotator. Most tests build
 * the objects a scene would hold with Make, set statuses, call the scripts and then play frames,
 * since the plugin's answers reach UnityCallSDK only at the next frame.
 */
using System;
using com.obritra.sdk;
using com.unity3d.player;
using CodeStage.AntiCheat.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test for each thing the scripts do, through them as the scene and the SDK join them.
/// </summary>
public class FeatureTests : Scene
{
    [Fact]
    public void Start_FirstLaunchShowsTheUiAfterTheLoadingTime()
    {
        var init = StartScene();

        // Run(2.5f) is 125 frames: by then only 800 has gone and the loading object still shows,
        // and 10 more frames bring 103, 500 and the UI.
        Engine.Run(2.5f);
        Assert.Equal(new[] { "800" }, Calls);
        Assert.True(init._initObj.activeInHierarchy);
        Assert.False(init._uiRoot.activeInHierarchy);

        Engine.Run(0.2f);
        Assert.Equal(new[] { "800", "103", "500" }, Calls);
        Assert.True(UiShown(init));
        Assert.Equal("UnityCallSDK", Sdk.gameObject.name);
        // Without a status for 126, the plugin answers "0" and no rotator is added.
        Assert.Null(UnityEngine.Object.FindObjectOfType<NewBannerStyle>());
    }

    [Fact]
    public void BannerRotation_OpensBothBannersThenResendsThemEvery30Seconds()
    {
        Status("104", "1");
        Status("126", "3");
        Sdk.gameObject.AddComponent<NewBannerStyle>().ForUnityCallSDK();

        // Nothing goes in 25 frames and both banners go by frame 35; 30.5 s more adds one resend
        // of each.
        Engine.Run(0.5f);
        Assert.Empty(Calls);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "104", "126" }, Calls);
        Engine.Run(30.5f);
        Assert.Equal(new[] { "104", "126", "104", "126" }, Calls);
    }

    [Fact]
    public void Bridge_ReachesThePluginAndItsStateReplies()
    {
        Status("104", "3,x");
        Assert.Equal(new[] { "3", "x" }, UnityCallSDK.U3dCallSDKReturnString("104"));
        UnityCallSDK.U3dCallSDK("117", 1, "a");
        string state = null;
        UnityCallSDK.SendQueryStateID("104", m => state = m.state);
        Assert.Equal(new[] { "117" }, Calls);

        _ = Sdk; // the object that receives the reply
        Engine.Run(0.02f);
        Assert.Equal("3,x", state);
    }

    [Fact]
    public void BannerSlots_OpenThoseAllowedAndClose()
    {
        Status("104", "1");
        Status("126", "3");
        Status("128", "2");
        Status("129", "1");

        Sdk.OpenBanner();
        Sdk.CloseBanner();

        Assert.Equal(new[] { "104", "126", "129", "112" }, Calls);
    }

    [Fact]
    public void Interstitials_ShowTheirSlotsAndInsertAd09RunsEvery50Seconds()
    {
        foreach (var id in new[] { "", "117", "118", "119", "108", "121", "105" })
            Status(id, "1");
        Sdk.InsertAD_01();
        Sdk.InsertAD_02();
        Sdk.InsertAD_03();
        Sdk.InsertAD_04();
        Sdk.InsertAD_05();
        Sdk.InsertAD_06();
        Sdk.InsertAD_07();
        Assert.Equal(new[] { "", "117", "118", "119", "108", "121", "105" }, Calls);

        U3dPlugin.Calls.Clear();
        Status("106", "1");
        SceneManager.LoadScene(2);
        // 49.9 s is 2495 frames with no show, and 10 more frames bring the first 106.
        Engine.Run(49.9f);
        Assert.Empty(Calls);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "106" }, Calls);
    }

    [Fact]
    public void LoadingAd_HoldsTheTransitionUntilTheAdEnds()
    {
        Make("Transition").AddComponent<Transition>();
        Status("113", "1");
        int half = 0, complete = 0;

        Sdk.InsertAD_08(() => half++, 0.2f, 0.6f, () => complete++);
        // 42 frames show 113 without completing, unlike the no-ad case, and 16 more frames finish
        // both.
        Engine.Run(0.84f);
        Assert.Equal(new[] { "113" }, Calls);
        Assert.Equal(0, complete);
        Engine.Run(0.32f);
        Assert.Equal((1, 1), (half, complete));
    }

    [Fact]
    public void RewardedVideos_RunTheirCallbacksOnTheReplies()
    {
        foreach (var id in new[] { "51", "2", "53", "5" })
            Status(id, "1");
        var runs = 0;
        var enemy = (0, 0);
        var exp = (0, 0);

        Sdk.InsertAD_10("51", () => runs++);
        Sdk.AddEnemy("2", (a, b) => enemy = (a, b), 10, 7);
        Sdk.TrebleExp((a, b) => exp = (a, b), 3);
        // Time.timeScale is 0.5 when the frame starts, so this adds 10 only if the scale is 1
        // again when the callback runs.
        Sdk.GetDoubleSpeed(() => runs += Time.timeScale == 1 ? 10 : 0);
        Sdk.Video_Gem500(() => runs += 100);
        Sdk.Video_Stra10000(() => runs += 1000);
        Sdk.Video_Reward(() => runs += 10000);
        Time.timeScale = 0.5f;
        Engine.Run(0.02f);

        Assert.Equal(new[] { "51", "2", "53", "5", "56", "57", "58" }, Calls);
        Assert.Equal(11111, runs);
        // AddEnemy passes 0 and the count, 7; TrebleExp passes the type, 3, and 1.
        Assert.Equal((0, 7), enemy);
        Assert.Equal((3, 1), exp);

        Sdk.GetDoubleSpeed();
        Sdk.SDKCallU3D("5");
    }

    [Fact]
    public void Gifts_AddGemsAndStarsAndCloseTheirScreens()
    {
        var closed = 0;
        Sdk.GetLoginGiftButton(() => closed++);
        Engine.Run(0.02f);
        // No status is set, so the login gift's id answers "0" and pays 20 gems and 1000 stars.
        Assert.Equal((20, 1000, 1), (Master.Stats.Gem, Master.Stats.Star, closed));

        var star = Make("Star");
        Make("Menu").AddComponent<UIMenu>().XingxingGift = star;
        Status("14", "1");
        Reply("14");
        // Stars were 1000 from the login gift, so 6000 means the star gift at status 1 adds 5000.
        Assert.Equal(6000, Master.Stats.Star);
        Assert.False(star.activeInHierarchy);

        var bought = 0;
        Sdk.BuyMoney(() => bought++, "600");
        Reply("10");
        Assert.Equal(2, bought);
    }

    [Fact]
    public void CompanyName_ShowsOnEachOpeningOfTheAboutPanel()
    {
        var panel = Make("About", false);
        var about = panel.AddComponent<AboutCompanyName>();
        about.nameText = panel.AddComponent<UILabel>();
        _ = Sdk;

        UnityPlayer.UnitySendMessage("UnityCallSDK", "GetCompanyName", "Acme");
        // Each name is sent while the panel is inactive and read after SetActive(true), so the
        // label is filled on opening.
        Engine.Run(0.02f);
        panel.SetActive(true);
        Assert.Equal("公司名称:Acme", about.nameText.text);

        panel.SetActive(false);
        UnityPlayer.UnitySendMessage("UnityCallSDK", "GetCompanyName", "Beta");
        Engine.Run(0.02f);
        panel.SetActive(true);
        Assert.Equal("公司名称:Beta", about.nameText.text);
    }

    [Fact]
    public void Switches_ShowTheirButtons()
    {
        Status("100", "1");
        var ctr = Make("Tel Ctr", false).AddComponent<NewAddTelCtr>();
        ctr._tel = Make("Tel", false);
        ctr._more = Make("More");
        var test = Make("Test").AddComponent<myTest>();
        ctr.gameObject.SetActive(true);
        Engine.Run(0.02f);
        Assert.Equal((true, false, false), (ctr._tel.activeInHierarchy, ctr._more.activeInHierarchy, test.gameObject.activeInHierarchy));

        Status("100", "3");
        Status("902", "1");
        ctr.gameObject.SetActive(false);
        ctr.gameObject.SetActive(true);
        test = Make("Test").AddComponent<myTest>();
        Engine.Run(0.02f);
        Assert.Equal((false, true, true), (ctr._tel.activeInHierarchy, ctr._more.activeInHierarchy, test.gameObject.activeInHierarchy));
    }

    [Fact]
    public void Quit_IsHandedToTheSdk()
    {
        Status("106", "1");
        Engine.Run(1);

        Sdk.QuitGame();
        // QuitGame shows 111, which quits; Engine.Run then plays no frames, so the 60 s run adds
        // nothing.
        Engine.Run(60);

        Assert.Equal(new[] { "111" }, Calls);
    }

    [Fact]
    public void Messages_GoAfterTheirTime()
    {
        Time.timeScale = 0;
        var output = Make("Output").AddComponent<MessageOutput>();
        // With timeScale 0, deltaTime and the engine clock stay at 0 and no WaitForSeconds or
        // Invoke comes due, yet the output is gone by 1.9 s.
        Engine.Run(1.7f);
        Assert.True(output.gameObject.activeInHierarchy);
        Engine.Run(0.2f);
        Assert.True(output == null);

        Time.timeScale = 1;
        var message = Make("Message", false);
        message.AddComponent<MessageTest>();
        message.SetActive(true);
        Engine.Run(1.5f);
        message.SetActive(false);
        message.SetActive(true);
        // Turning the message off and on at 1.5 s restarts its time: it still shows 1 s later and
        // is gone 2.1 s after the restart.
        Engine.Run(1);
        Assert.True(message.activeInHierarchy);
        Engine.Run(1.1f);
        Assert.False(message.activeInHierarchy);
    }

    [Fact]
    public void Tutorial_ClosesTheLoginGiftAndHidesWithNoScene()
    {
        var menu = Make("Menu").AddComponent<UIMenu>();
        menu.LoginGift = Make("Login Gift");

        var tutorial = Make("Tutorial", false);
        tutorial.AddComponent<Tutorial_0>();
        tutorial.SetActive(true);
        Assert.False(menu.LoginGift.activeInHierarchy);
        Engine.Run(0.02f);
        Assert.False(tutorial.activeInHierarchy);

        SceneManager.LoadScene(1);
        tutorial.SetActive(true);
        Engine.Run(0.02f);
        Assert.True(tutorial.activeInHierarchy);
    }

    [Fact]
    public void Rotator_TurnsSpeedDegreesASecond()
    {
        var rotator = Make("Rotator").AddComponent<ActRotatorExample>();
        rotator.speed = 10;

        Engine.Run(1);

        // 50 frames at 10 degrees a second add 0.2 degrees each, 10 in all; a precision of 3
        // allows for float rounding.
        Assert.Equal(10, rotator.transform.eulerAngles.y, 3);
    }
}
