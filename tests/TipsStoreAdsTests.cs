/*
 * Drives the game through its UI button handlers and checks the tip window, store purchases,
 * restore and ads. Between clicks it advances time with Engine.Step and Engine.Advance so that
 * timed and deferred work runs. Each test starts with StartGame or Scene.Build and sets
 * StandIn.Store or StandIn.Ads flags before the actions that read them. It then asserts on window
 * objects, PlayerPrefs values, AppConst flags, Engine.Logs and the StandIn.Ads.Shown list. The
 * last test runs a local HTTP listener that feeds ad settings into the request path.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TipsStoreAdsTests : GameTest
{
    /// <summary>
    /// These getters look up the UI root, tip window and start window on every access instead of
    /// caching them.
    /// </summary>
    static UIRoot UI { get { return UIRoot.Instance; } }
    static Window_Tips Tips { get { return Window<Window_Tips>(WindowName.Window_Tips); } }
    static Window_Start Start { get { return GameManager.Instance.m_WindowStart; } }

    /// <summary>The tip pictures the open tip window shows.</summary>
    static string Pictures()
    {
        // The visibility check makes a call fail while the pictures panel is hidden, instead of
        // joining whatever children are there.
        Assert.True(Tips.m_TipsGo.activeInHierarchy);
        // Joins the sprite names of the children of m_ContentTrans in child order; three children
        // give "Mission3Tip0,Mission3Tip1,Mission3Tip2". Every child needs an Image with a sprite,
        // or the lookup throws.
        return string.Join(",", Tips.m_ContentTrans.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name));
    }

    /// <summary>
    /// One step after the close handler lets the close finish before the next click or assertion.
    /// </summary>
    static void CloseTips() { Tips.Btn_CloseWindow(); Engine.Step(); }

    [Fact]
    public void FreeTipAsksForARatingThenOffersOneAdPerMissionThenOpensTheFirstPicture()
    {
        StartGame();
        MissionBase mission = OpenMission<Mission2>(MissionName.Mission2);
        UI.Btn_ShowTip();
        // Mission2 offers only the free tip, without the selection panel.
        Assert.True(Tips.m_FreeTipGo.activeSelf);
        Assert.False(Tips.m_SelectionGo.activeSelf);
        // The first free tip asks for a rating before anything else: the tip window closes and the
        // Appraise text shows.
        Tips.Btn_FreeTip();
        Assert.False(Tips.gameObject.activeSelf);
        Assert.Equal(Text(TextID.Appraise), UI.m_CWContent.text);
        UI.Btn_CWYNYes();
        // Accepting logs the OpenURL call and sets the rating flag in AppConst and in PlayerPrefs,
        // so the next request skips this prompt.
        Assert.Equal("OpenURL: " + AppConst.LikeUrl, Engine.Logs.Last());
        Assert.True(AppConst.IsApprise);
        Assert.Equal(1, PlayerPrefs.GetInt("IsApprise"));

        UI.Btn_ShowTip();
        Tips.Btn_FreeTip();
        Assert.Equal(Text(TextID.Trapped), UI.m_CWContent.text);
        Assert.Equal(Text(TextID.Watch), UI.m_CWYesText.text);
        UI.Btn_CWYNYes();
        Assert.False(Tips.gameObject.activeSelf);
        // The rewarded video shows on the following step, and the first picture opens after it.
        Engine.Step();
        Assert.Equal("UnityAds rewardedVideo", StandIn.Ads.Shown.Last());
        Assert.Equal("Mission2Tip0", Pictures());
        CloseTips();

        // A third request goes straight to the same picture with no prompt, so one ad unlocks the
        // tip for the mission.
        UI.Btn_ShowTip();
        Tips.Btn_FreeTip();
        Assert.False(UI.m_CWGo.activeSelf);
        Assert.Equal("Mission2Tip0", Pictures());
    }

    [Fact]
    public void FullTipWithNoneLeftOpensBuyingElseUsesOneAfterConfirmingAndThenOpensAllPicturesDirectly()
    {
        StartGame();
        // Mission3 offers the selection panel instead of the free tip.
        OpenMission<Mission3>(MissionName.Mission3);
        UI.Btn_ShowTip();
        Assert.True(Tips.m_SelectionGo.activeSelf);
        Assert.False(Tips.m_FreeTipGo.activeSelf);
        // With a tip count of 0, asking for the full tip switches to the buy panel.
        Tips.Btn_FullTip();
        Assert.True(Tips.m_BuyGo.activeSelf);
        Assert.False(Tips.m_SelectionGo.activeSelf);
        CloseTips();

        PlayerPrefs.SetInt(AppConst.TipCount, 2);
        UI.Btn_ShowTip();
        Assert.Equal("2", Tips.m_TipCountText.text);
        Tips.Btn_FullTip();
        Assert.False(Tips.gameObject.activeSelf);
        Assert.Equal(Text(TextID.ConfirmUseTip), UI.m_CWContent.text);
        // Confirming spends one tip, so 2 becomes 1 on screen and in PlayerPrefs, and all three
        // pictures open.
        UI.Btn_CWYNYes();
        Assert.Equal("1", UI.m_TipCountText.text);
        Assert.Equal(1, PlayerPrefs.GetInt(AppConst.TipCount));
        Assert.Equal("Mission3Tip0,Mission3Tip1,Mission3Tip2", Pictures());
        CloseTips();

        // Reopening goes straight to the pictures without the selection panel and spends nothing,
        // so the count stays 1.
        UI.Btn_ShowTip();
        Assert.False(Tips.m_SelectionGo.activeSelf);
        Assert.Equal("Mission3Tip0,Mission3Tip1,Mission3Tip2", Pictures());
        Assert.Equal(1, PlayerPrefs.GetInt(AppConst.TipCount));
    }

    [Fact]
    public void UnpaidPurchasesChangeNothingAndApprovedOnesRemoveAdsAndAddTips()
    {
        StartGame();
        // The step after setting the price lets it reach the tip window's price text.
        StandIn.Store.SetPrice(ProductName.r9_8_tips.ToString(), "$4.99");
        Engine.Step();
        // No purchase is approved yet, so the loading mask shows, clears after one step and
        // nothing is bought.
        Start.Btn_BuyAd();
        Assert.True(UI.m_LoadingGo.activeSelf);
        Engine.Step();
        Assert.False(UI.m_LoadingGo.activeSelf);
        Assert.False(AppConst.IsBuyAd);
        Assert.True(Start.m_RemoveADGo.activeSelf);

        // Approving only r9_remove_ad lets the next remove-ad purchase set IsBuyAd and its
        // PlayerPrefs key and hide the button.
        StandIn.Store.ApprovePurchases(ProductName.r9_remove_ad.ToString());
        Start.Btn_BuyAd();
        Engine.Step();
        Assert.False(UI.m_LoadingGo.activeSelf);
        Assert.True(AppConst.IsBuyAd);
        Assert.Equal(1, PlayerPrefs.GetInt(ProductName.r9_remove_ad.ToString()));
        Assert.False(Start.m_RemoveADGo.activeSelf);
        Start.Btn_MissionClick();
        FinishChat();
        // 181 seconds is past the interstitial interval checked in a later test, so an empty Shown
        // list shows that ads are off.
        Engine.Advance(181);
        Assert.Empty(StandIn.Ads.Shown);

        UI.Btn_ShowTip();
        Tips.Btn_OpenBuy();
        Assert.Equal("$4.99", Tips.m_8TipsPriceText.text);
        // Product 2 is not approved here, so the buy panel stays open and the count stays 0.
        Tips.Btn_BuyProduct(2);
        Engine.Step();
        Assert.False(UI.m_LoadingGo.activeSelf);
        Assert.True(Tips.m_BuyGo.activeInHierarchy);
        Assert.Equal("0", UI.m_TipCountText.text);

        StandIn.Store.ApprovePurchases();
        // Buying products 2, 5 and 8 adds 2+5+8 = 15 tips, and each purchase closes the tip
        // window.
        foreach (int n in new[] { 2, 5, 8 })
        {
            UI.Btn_ShowTip();
            Tips.Btn_OpenBuy();
            Tips.Btn_BuyProduct(n);
            Engine.Step();
            Assert.False(Tips.gameObject.activeSelf);
        }
        Assert.Equal("15", UI.m_TipCountText.text);
        Assert.Equal(15, PlayerPrefs.GetInt(AppConst.TipCount));
    }

    [Fact]
    public void RestoreShowsItsResultAndASilentStoreShowsConnectionFailedAfter30s()
    {
        StartGame();
        Engine.Step();
        // The store answers but has nothing to restore, so the failed text shows.
        Start.Btn_RestorePurchase();
        Engine.Step();
        Assert.Equal(Text(TextID.RestorePurchaseFailed), UI.m_TipText.text);

        // With Answers off the store never replies, so only the 30-second timeout ends the wait.
        StandIn.Store.Answers = false;
        Start.Btn_RestorePurchase();
        // At 29.9 s the loading mask is still up; 0.2 s more crosses 30 s, and the Connection
        // Failed dialog replaces it.
        Engine.Advance(29.9f);
        Assert.True(UI.m_LoadingGo.activeSelf);
        Assert.False(UI.m_CWGo.activeSelf);
        Engine.Advance(0.2f);
        Assert.False(UI.m_LoadingGo.activeSelf);
        Assert.True(UI.m_CWOkGo.activeInHierarchy);
        Assert.Equal("Connection Failed", UI.m_CWTitleText.text);
        UI.Btn_CWOKOk();

        StandIn.Store.Answers = true;
        // A restore that returns r9_remove_ad has the same effects as buying it.
        StandIn.Store.ApproveRestore(ProductName.r9_remove_ad.ToString());
        Start.Btn_RestorePurchase();
        Engine.Step();
        Assert.Equal(Text(TextID.RestorePurchaseSuccess), UI.m_TipText.text);
        Assert.False(UI.m_LoadingGo.activeSelf);
        Assert.True(AppConst.IsBuyAd);
        Assert.False(Start.m_RemoveADGo.activeSelf);
    }

    [Fact]
    public void AfterTheIntroTheInterstitialShowsEvery180sWithTheSoundPausedWhileItShows()
    {
        StartGame();
        OpenMission<Mission1>(MissionName.Mission1);
        AudioSource bgm = SoundManager.Instance.m_ASBGM;
        // Opening Mission1 shows one interstitial at once, with the music paused and the ad mask
        // on.
        Assert.Equal(new[] { "AdMob interstitial" }, StandIn.Ads.Shown);
        Assert.False(bgm.isPlaying);
        Assert.True(UI.m_AdMaskGo.activeSelf);
        Engine.Advance(0.2f);
        Assert.True(bgm.isPlaying);
        // After 175.2 s in total there is still one ad and after 185.2 s there are two, so the
        // second falls in that window.
        Engine.Advance(175);
        Assert.Single(StandIn.Ads.Shown);
        Engine.Advance(10);
        Assert.Equal(2, StandIn.Ads.Shown.Count);

        // Leaving the mission through the close confirm hides the mask, and 200 s more add no ad.
        UI.Btn_ShowCloseConfirm();
        UI.Btn_CWYNYes();
        Assert.False(UI.m_AdMaskGo.activeSelf);
        Engine.Advance(200);
        Assert.Equal(2, StandIn.Ads.Shown.Count);
    }

    [Fact]
    public void WithoutAdMobUnityAdsStandsInAndTheMaskFollowsTheBannerReloadedEvery30s()
    {
        Scene.Build();
        // With AdMob and Unity Ads both off during the first 0.04 s, the reward ad falls back to
        // the Vungle placement at index 1.
        StandIn.Ads.AdMobAvailable = false;
        StandIn.Ads.UnityAdsAvailable = false;
        Engine.Advance(0.04f);
        bool rewarded = false;
        AdManager.Instance.ShowRewardAd(() => rewarded = true);
        Engine.Step();
        Assert.True(rewarded);
        Assert.Equal("Vungle " + AppConst.VungleAdIds[1], StandIn.Ads.Shown.Single());

        StandIn.Ads.UnityAdsAvailable = true;
        OpenMission<Mission1>(MissionName.Mission1);
        Assert.Equal("UnityAds default", StandIn.Ads.Shown.Last());
        Assert.False(UI.m_AdMaskGo.activeSelf);
        Assert.True(SoundManager.Instance.m_ASBGM.isPlaying);
        // Once AdMob is available the mask is still off at 27 s and on by 31 s, matching a banner
        // reload every 30 s.
        StandIn.Ads.AdMobAvailable = true;
        Engine.Advance(27);
        Assert.False(UI.m_AdMaskGo.activeSelf);
        Engine.Advance(4);
        Assert.True(UI.m_AdMaskGo.activeSelf);
    }

    [Fact]
    public void WithoutTheRewardPlacementNoRewardAdIsOfferedAndAskingForOneKeepsTheSound()
    {
        Scene.Build();
        StandIn.Ads.UnityAdsAvailable = StandIn.Ads.VungleAvailable = false;
        Engine.Advance(0.04f);
        StandIn.Ads.VungleAvailable = true;
        Vungle.loadAd(AppConst.VungleAdIds[0]); // the default placement loads, the reward one does not
        OpenMission<Mission1>(MissionName.Mission1);
        Engine.Advance(0.2f);
        // With only placement 0 loaded, no reward ad is ready: the callback never runs, the music
        // keeps playing and only the mission's interstitial is shown.
        Assert.False(AdManager.Instance.IsRewardAdReady());
        bool rewarded = false;
        AdManager.Instance.ShowRewardAd(() => rewarded = true);
        Engine.Step();
        Assert.False(rewarded);
        Assert.True(SoundManager.Instance.m_ASBGM.isPlaying);
        Assert.Equal(new[] { "AdMob interstitial" }, StandIn.Ads.Shown);
    }

    [Fact]
    public void AdSettingsFromTheServerAreAppliedAndAFailedRequestGivesTheDefaults()
    {
        // Binding port 0 lets the system pick a free port, and stopping the probe leaves that port
        // free for HttpListener.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string host = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://" + host + "/");
        server.Start();
        // The background task answers one request with the base64 of a JSON body setting
        // showInters to false, then stops the server.
        Task.Run(() =>
        {
            HttpListenerContext c = server.GetContext();
            byte[] body = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"showInters\":false}")));
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
            server.Stop();
        });
        // The old setting is restored in finally, together with IsShowAd, so later tests start
        // from the defaults.
        string old = Environment.GetEnvironmentVariable(WWW.LoopbackSetting);
        try
        {
            Environment.SetEnvironmentVariable(WWW.LoopbackSetting, host);
            StartGame();
            // Polls for at most 500 steps 10 ms apart, about 5 s, until IsShowAd turns false.
            for (int i = 0; i < 500 && AppConst.IsShowAd; i++) { Engine.Step(); Thread.Sleep(10); }
            Assert.False(AppConst.IsShowAd);
            Assert.Contains("Receive:{\"showInters\":false}", Engine.Logs);
            OpenMission<Mission1>(MissionName.Mission1);
            UI.Btn_ShowTip();
            Tips.Btn_FreeTip();
            Assert.Equal(Text(TextID.Trapped), UI.m_CWContent.text);

            // With the loopback setting cleared the request fails, and one step later RequestInit
            // has IsShowAd back at true.
            Environment.SetEnvironmentVariable(WWW.LoopbackSetting, null);
            HttpRequestManager.Instance.Request<AdInfo>(AppConst.AdUrl, AdManager.Instance.RequestInit, true);
            Engine.Step();
            Assert.True(AppConst.IsShowAd);
        }
        finally
        {
            Environment.SetEnvironmentVariable(WWW.LoopbackSetting, old);
            server.Close();
            AppConst.IsShowAd = true;
        }
    }
}
