/*
 * Drives the sample app end to end. Each session points console output and error at one buffer,
 * feeds the commands as standard input, and runs the player assembly's entry point, which reads
 * until input ends or the app quits. The tests look for runs of consecutive output lines, so they
 * fix both which bridge calls and log lines appear and their order, and they read the static
 * Player state that the last session left. Console and Player are shared by the whole process, so
 * parallel test runs are turned off for the assembly.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sessions typed into the player, read back from the lines that the app writes.
/// </summary>
public class ScreenTests
{
    /// <summary>
    /// Matches how the bridge prints a call: the arguments joined with ", ".
    /// </summary>
    static readonly string Init = "init(" + CyderioCommons.PUB_KEY + ", " + CyderioCommons.USER_ID + ")";

    static string Session(params string[] commands)
    {
        var output = new StringWriter();
        // Output and error share one writer, so an exception that the player loop reports lands in
        // order among the normal lines.
        Console.SetOut(output);
        Console.SetError(output);
        // Once the last command is read, ReadLine returns null and the player loop ends.
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        // Player.Load inside the entry point resets the scene, the listeners and quit, so every
        // session starts fresh at scene 0.
        Assembly.Load("Player").EntryPoint.Invoke(null, new object[] { new string[0] });
        return output.ToString();
    }

    /// <summary>
    /// Joined with Environment.NewLine, the same line ending that Console.WriteLine writes, so
    /// Contains only matches lines that are adjacent.
    /// </summary>
    static string Lines(params string[] lines) { return string.Join(Environment.NewLine, lines); }

    /// <summary>
    /// Mirrors the bridge's output line, which keeps only the class name's last dotted part.
    /// </summary>
    static string Java(string className, string call) { return "java " + className + "." + call; }

    [Fact]
    public void MenusOpenTheirScenesAndEscapeGoesBack()
    {
        // Scene numbers follow the player's build list: 1 is the offerwall and 2 the ad menu.
        Session("OnClickOfferwall");
        Assert.Equal(1, Player.scene);
        // Escape arrives as a frame with that key down, and the scene swap happens at the end of
        // that frame.
        Session("OnClickOfferwall", "Escape");
        Assert.Equal(0, Player.scene);
        Session("OnClickAd");
        Assert.Equal(2, Player.scene);
        Session("OnClickAd", "Escape");
        Assert.Equal(0, Player.scene);
        Assert.False(Player.quit);
        // Escape on the main screen quits, so the loop stops before it reads OnClickAd and the
        // scene stays 0.
        Session("Escape", "OnClickAd");
        Assert.True(Player.quit);
        Assert.Equal(0, Player.scene);
    }

    [Fact]
    public void OfferwallButtonsSetTheWallUpBeforeStartingIt()
    {
        // Presses the six layout buttons, raises the three offerwall callbacks, then leaves with
        // Escape so that OnDestroy runs.
        string output = Session("OnClickOfferwall",
            "OnClickOfferwallPortraitBar", "OnClickOfferwallLandscapeBar", "OnClickOfferwallPortraitCard",
            "OnClickOfferwallLandscapeCard", "OnClickOfferwallPortraitGrid", "OnClickOfferwallLandscapeGrid",
            "java onOfferwallLoadComplete", "java onOfferwallLoadError", "java onOfferwallClosed", "Escape");
        Assert.Contains(Java("CyderioOfferwallUnity", Init), output);
        // The index into layouts is the number sent to setOfferwallType: Bar 0, Card 1, Grid 2.
        string[] layouts = { "Bar", "Card", "Grid" };
        for (int type = 0; type < layouts.Length; type++)
        {
            foreach (bool portrait in new[] { true, false })
            {
                // Each button logs its name, then sets orientation, type, contact position and
                // full screen before it starts the wall. bool prints as True or False, so only
                // Landscape Grid gives setContactPositionTop(True).
                Assert.Contains(Lines("OnClickOfferwall" + (portrait ? "Portrait" : "Landscape") + layouts[type],
                    Java("CyderioOfferwallUnity", "setOrientationPortrait(" + portrait + ")"),
                    Java("CyderioOfferwallUnity", "setOfferwallType(" + type + ")"),
                    Java("CyderioOfferwallUnity", "setContactPositionTop(" + (!portrait && type == 2) + ")"),
                    Java("CyderioOfferwallUnity", "setOfferwallFullScreen(True)"),
                    Java("CyderioOfferwallUnity", "startOfferwall()")), output);
            }
        }
        // A raised callback logs the listener's line and then the screen's handler, which shows
        // that the proxy forwarded the call to the screen.
        Assert.Contains(Lines("CyderioOfferwallCallback.onOfferwallLoadComplete", "OnSuccessOfferwallLoaded"), output);
        Assert.Contains(Lines("CyderioOfferwallCallback.onOfferwallLoadError", "OnOfferwallLoadError"), output);
        Assert.Contains(Lines("CyderioOfferwallCallback.onOfferwallClosed", "OnOfferwallClosed"), output);
        // On leaving, OnDestroy logs first and then releases the offerwall object.
        Assert.Contains(Lines("OnDestroy", Java("CyderioOfferwallUnity", "release()")), output);
    }

    [Fact]
    public void PointsAreAskedForAndSpentAndTheAnswersShown()
    {
        // Split(' ', 2) keeps everything after the callback name as one argument, so "no such
        // user" arrives whole.
        string output = Session("OnClickOfferwall", "OnClickGetMyPoint", "java onReceivePoint 120", "OnClickDecreasePoint",
            "java onResultPoint 110", "java onErrorReceivePoint no such user", "java onErrorResultPoint too few points");
        Assert.Contains(Java("CyderioOfferwallUnityPoint", Init), output);
        Assert.Contains(Lines("call getPoint", Java("CyderioOfferwallUnityPoint", "getPoint()")), output);
        Assert.Contains(Lines("OnSuccessMyPointReceive - 120", Java("CyderioOfferwallUnityPoint", "showMessage(나의 포인트 : 120P)")), output);
        // The decrease button spends 10, and the test then answers 110, which is 120 less 10.
        Assert.Contains(Lines("call usePoint", Java("CyderioOfferwallUnityPoint", "usePoint(10)")), output);
        Assert.Contains(Lines("OnSuccessDecreasePointResult - 110", Java("CyderioOfferwallUnityPoint", "showMessage(차감 후 나의 포인트 : 110P)")), output);
        Assert.Contains(Lines("OnErrorMyPointReceive - no such user", Java("CyderioOfferwallUnityPoint", "showMessage(no such user)")), output);
        Assert.Contains(Lines("OnErrorDecreasePointResult - too few points", Java("CyderioOfferwallUnityPoint", "showMessage(too few points)")), output);
    }

    [Fact]
    public void PopupOpensInTheChosenOrientationAndClosesOnRequest()
    {
        // One session per orientation; Escape on the popup screen closes the popup but stays on
        // scene 3.
        foreach (bool portrait in new[] { true, false })
        {
            string output = Session("OnClickAd", portrait ? "OnClickPopupPortrait" : "OnClickPopupLandscape", "Escape");
            Assert.Equal(3, Player.scene);
            Assert.Equal(portrait ? ScreenOrientation.Portrait : ScreenOrientation.Landscape, Screen.orientation);
            // The orientation is set before full screen, and full screen before the ad opens.
            Assert.Contains(Lines(Java("CyderioOfferwallUnityAdPopup", "setOrientationPortrait(" + portrait + ")"),
                "setPopupFullScreen", Java("CyderioOfferwallUnityAdPopup", "setPopupFullScreen(True)"),
                "startOpenPopup", Java("CyderioOfferwallUnityAdPopup", "startOpenAd()")), output);
            Assert.Contains(Lines("startClosePopup", Java("CyderioOfferwallUnityAdPopup", "startCloseAd()")), output);
        }
        // The argument to requestClose decides the outcome: "later" keeps the popup scene, while
        // "close" returns to the ad menu, scene 2.
        Session("OnClickAd", "OnClickPopupPortrait", "java requestClose later");
        Assert.Equal(3, Player.scene);
        Session("OnClickAd", "OnClickPopupPortrait", "java requestClose close");
        Assert.Equal(2, Player.scene);
        // The second popup's listener is the newest, so its screen takes the callback.
        Session("OnClickAd", "OnClickPopupPortrait", "java requestClose close", "OnClickPopupLandscape", "java joinCampaign join");
        // joinCampaign on the second popup also returns to scene 2.
        Assert.Equal(2, Player.scene);
    }

    [Fact]
    public void BannerShowsAtTopOrBottomAndIsDismissedOnLeaving()
    {
        // Top sends position 1 with height 120, Bottom sends position 2 with height 150; Remove
        // dismisses the banner, and Escape dismisses it again while leaving.
        string output = Session("OnClickAd", "OnClickBanner", "OnClickBannerTop", "OnClickBannerBottom", "OnClickBannerRemove",
            "java onBannerReceive", "java adNotFound", "Escape");
        Assert.Contains(Java("CyderioOfferwallUnityAdBanner", Init), output);
        Assert.Contains(Lines(Java("CyderioOfferwallUnityAdBanner", "setBannerPosition(1)"), Java("CyderioOfferwallUnityAdBanner", "setBannerHeight(120)"),
            Java("CyderioOfferwallUnityAdBanner", "setShowPermissionPopup(False)"), Java("CyderioOfferwallUnityAdBanner", "showBanner()")), output);
        Assert.Contains(Lines(Java("CyderioOfferwallUnityAdBanner", "setBannerPosition(2)"), Java("CyderioOfferwallUnityAdBanner", "setBannerHeight(150)"),
            Java("CyderioOfferwallUnityAdBanner", "showBanner()")), output);
        Assert.Contains(Lines("OnClickBannerRemove", "dismissBanner", Java("CyderioOfferwallUnityAdBanner", "dismissBanner()")), output);
        Assert.Contains(Lines("CyderioAdBannerCallback.onBannerReceive", "OnBannerReceive"), output);
        Assert.Contains(Lines("CyderioAdBannerCallback.adNotFound", "AdNotFound"), output);
        // On leaving, dismiss and release both come before the OnDestroy log line.
        Assert.Contains(Lines("dismissBanner", Java("CyderioOfferwallUnityAdBanner", "dismissBanner()"), Java("CyderioOfferwallUnityAdBanner", "release()"), "OnDestroy"), output);
        // Escape from the banner screen goes back to the ad menu.
        Assert.Equal(2, Player.scene);
    }

    [Fact]
    public void NativeAdIsFetchedAndItsAppkeyClicked()
    {
        // The first click comes before any ad has arrived and finds no appkey; after onReceive
        // with a1, the click sends a1.
        string output = Session("OnClickAd", "OnClickNative", "OnClickNativeClick", "OnClickGetNative",
            "java onReceive {\"appkey\":\"a1\",\"title\":\"Two\"}", "OnClickNativeClick", "java onClickResult true");
        Assert.Contains(Java("CyderioOfferwallUnityAdNative", Init), output);
        Assert.Contains(Lines("OnClickNativeClick - appKey not found", "showMessage", Java("CyderioOfferwallUnityAdNative", "showMessage(appkey가 없습니다.)")), output);
        Assert.Contains(Java("CyderioOfferwallUnityAdNative", "getNativeAd()"), output);
        // The JSON has no app_icon, so that field prints empty.
        Assert.Contains(Lines("appkey=a1", "app_icon=", "title=Two"), output);
        Assert.Contains(Java("CyderioOfferwallUnityAdNative", "showMessage(appkey=a1)"), output);
        Assert.Contains(Lines("nativeClick : appKey=a1", Java("CyderioOfferwallUnityAdNative", "nativeClick(a1)")), output);
        // "true" is converted to the bool parameter and prints as True.
        Assert.Contains(Java("CyderioOfferwallUnityAdNative", "showMessage(click result=True)"), output);
    }

    [Fact]
    public void UnknownNamesAndScriptErrorsAreReportedAndThePlayerGoesOn()
    {
        // The main screen has no OnClickBanner method and no point listener. "{broken" throws a
        // JsonException, which the loop reports, and then OnClickGetNative still runs.
        string output = Session("OnClickBanner", "java onReceivePoint 1", "OnClickAd", "OnClickNative", "java onReceive {broken", "OnClickGetNative");
        Assert.Contains("not on this screen or its listeners: OnClickBanner", output);
        Assert.Contains("not on this screen or its listeners: java onReceivePoint 1", output);
        Assert.Contains("JsonException", output);
        Assert.Contains(Java("CyderioOfferwallUnityAdNative", "getNativeAd()"), output);
    }
}
