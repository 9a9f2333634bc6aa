/*
 * Drives the shell around the missions: the start window's level browsing, locking, sound and link
 * buttons, opening a mission with its bag and intro chat, ads after the intro, mission list items,
 * the close confirmation, GoNext progression, the final congratulation and the text language. Each
 * fact starts a game or builds and steps the scene, presses buttons, then checks PlayerPrefs,
 * engine logs and which objects are active. Start and Now read the start window and the current
 * mission.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ShellTests : GameTest
{
    static Window_Start Start() { return GameManager.Instance.m_WindowStart; }
    static MissionBase Now() { return MissionManager.Instance.m_MissionNow; }

    [Fact]
    public void StartWindowWrapsOverTheTenMissionsAndStartsOnlyAnUnlockedOne()
    {
        StartGame();
        Window_Start start = Start();
        // From mission 1, Pre wraps round to mission 10, which a fresh game keeps locked, so the
        // click starts nothing; Next wraps back to 1.
        start.Btn_Pre();
        Assert.Equal("LV\n----\n10", start.m_TitleText.text);
        Assert.Same(start.m_MissionSprites[9], start.m_MissionImage.sprite);
        Assert.True(start.m_LockGo.activeSelf);
        start.Btn_MissionClick();
        Assert.Null(Now());
        start.Btn_Next();
        Assert.Equal("LV\n----\n1", start.m_TitleText.text);
        Assert.False(start.m_LockGo.activeSelf);
        start.Btn_MissionClick();
        Assert.False(start.gameObject.activeSelf);
        Assert.Equal(MissionName.Mission1, Now().m_MissionName);
    }

    [Fact]
    public void UnlockAllOpensEveryMissionAndLockAllResetsOnlyTheProgressAfterTheFirst()
    {
        StartGame();
        Window_Start start = Start();
        // The tip count is set before unlocking so the check after locking shows it survives.
        PlayerPrefs.SetInt(AppConst.TipCount, 4);
        start.Btn_UnLockMission();
        start.Btn_Pre();
        Assert.False(start.m_LockGo.activeSelf);
        start.Btn_LockMission();
        // Pre now steps from 10 to 9, locked again after LockMission; the two Next presses go from
        // 9 to 10 to 1, which still starts.
        start.Btn_Pre();
        Assert.True(start.m_LockGo.activeSelf);
        start.Btn_MissionClick();
        Assert.Null(Now());
        Assert.Equal(4, PlayerPrefs.GetInt(AppConst.TipCount));
        start.Btn_Next();
        start.Btn_Next();
        start.Btn_MissionClick();
        Assert.Equal(MissionName.Mission1, Now().m_MissionName);
    }

    [Fact]
    public void SoundButtonMutesAndSavesAndLikeAndMoreGameOpenTheirLinks()
    {
        StartGame();
        Window_Start start = Start();
        AudioSource bgm = SoundManager.Instance.m_ASBGM;
        // The first click mutes: the saved Sound value becomes 1, the music stops and the button
        // takes sprite 1; the second click reverses all three.
        start.Btn_SoundClick();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(bgm.isPlaying);
        Assert.Same(start.m_SoundBtnSprites[1], start.m_SoundBtnImage.sprite);
        start.Btn_SoundClick();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(bgm.isPlaying);
        Assert.Same(start.m_SoundBtnSprites[0], start.m_SoundBtnImage.sprite);
        start.Btn_Like();
        start.Btn_MoreGame();
        // The two link buttons log exactly these two OpenURL lines, in press order.
        Assert.Equal(new[] { "OpenURL: " + AppConst.LikeUrl, "OpenURL: " + AppConst.MoreGameUrl }, Engine.Logs.Where(l => l.StartsWith("OpenURL")));
        Scene.Build();
        // Set after Build but before the first Step, the saved mute still leaves the new scene
        // silent with the muted sprite.
        PlayerPrefs.SetInt("Sound", 1);
        Engine.Step();
        Assert.False(SoundManager.Instance.m_ASBGM.isPlaying);
        Assert.Same(Start().m_SoundBtnSprites[1], Start().m_SoundBtnImage.sprite);
    }

    [Fact]
    public void OpeningAMissionShowsBagAndTipCountClearsExtensionsAndTypesTheIntroChat()
    {
        StartGame();
        UIRoot root = UIRoot.Instance;
        // A tips extension is left open before the mission starts, so the check below shows that
        // opening a mission clears it.
        root.OpenMETips(Engine.BlankSprite("Hint", 8, 8));
        PlayerPrefs.SetInt(AppConst.TipCount, 3);
        Start().Btn_MissionClick();
        Window_Chat chat = Window<Window_Chat>(WindowName.Window_Chat);
        Engine.Advance(0.5f);
        Assert.True(Window<Window_Bag>(WindowName.Window_Bag).gameObject.activeSelf);
        Assert.Equal("3", root.m_TipCountText.text);
        Assert.False(root.m_MissionExtendsPanel.childCount > 0 || root.m_MECloseGo.activeSelf);
        Assert.Equal(Text(TextID.TrappedTitle), chat.m_ChacaterNames[0].text);
        string line = Text(TextID.Trapped), typed = chat.m_ContentText.text;
        // After half a second the first line is partly typed: at least one character, not all of
        // them, and a prefix of the full line.
        Assert.InRange(typed.Length, 1, line.Length - 1);
        Assert.StartsWith(typed, line);
        // The first click completes the line being typed; each later click, after a Step, moves
        // on, and the fourth closes the chat after the tip confirmation line.
        chat.Btn_ContentClick();
        Assert.Equal(line, chat.m_ContentText.text);
        Engine.Step();
        chat.Btn_ContentClick();
        Engine.Step();
        chat.Btn_ContentClick();
        Assert.Equal(Text(TextID.ConfirmUseTip), chat.m_ContentText.text);
        Engine.Step();
        chat.Btn_ContentClick();
        Assert.False(chat.gameObject.activeSelf);
    }

    /// <summary>Leaving a mission removes the banner; the next mission's intro end brings it back with an interstitial.</summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void IntroChatsEndStartsTheAdTimerAndBannerUnlessAdsAreBought(bool bought)
    {
        Scene.Build();
        // The remove-ad purchase is saved before the first Step so the scene starts with it.
        PlayerPrefs.SetInt(ProductName.r9_remove_ad.ToString(), bought ? 1 : 0);
        Engine.Step();
        GameObject mask = UIRoot.Instance.m_AdMaskGo;
        OpenMission<MissionBase>(MissionName.Mission1);
        // GoNext leaves mission 1, so the chat ended below is the intro of the mission that
        // follows.
        GameManager.Instance.GoNext();
        Engine.Advance(0.5f);
        Assert.False(mask.activeSelf);
        // Counted before the chat ends, so only ads shown at its end are compared.
        int shown = StandIn.Ads.Shown.Count;
        FinishChat();
        Assert.Equal(!bought, mask.activeSelf);
        // The banner is read by reflection from AdManager's private m_MobBanner field.
        BannerView banner = (BannerView)typeof(AdManager).GetField("m_MobBanner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdManager.Instance);
        Assert.Equal(!bought, banner.IsShown);
        Assert.Equal(bought ? 0 : 1, StandIn.Ads.Shown.Count(s => s == "AdMob interstitial") - shown);
    }

    [Fact]
    public void MissionItemShowsItsMissionAndLockAndAClickStartsIt()
    {
        StartGame();
        // Only mission 3 is saved as unlocked, so the mission 2 item shows its lock and its image
        // ignores clicks.
        PlayerPrefs.SetInt("Mission3", 1);
        Sprite sprite = Engine.BlankSprite("Room", 8, 8);
        MissionItem open = Engine.Build<MissionItem>(), locked = Engine.Build<MissionItem>();
        open.Init(new MissionInfo(MissionName.Mission3, sprite));
        locked.Init(new MissionInfo(MissionName.Mission2, sprite));
        Assert.Same(sprite, open.m_MissionImage.sprite);
        Assert.Equal("Mission3", open.m_Text.text);
        Assert.False(open.m_LockedGo.activeSelf);
        Assert.True(locked.m_LockedGo.activeSelf && !locked.m_MissionImage.raycastTarget);
        open.Btn_ItemClick();
        Assert.Equal(MissionName.Mission3, Now().m_MissionName);
        Assert.False(Start().gameObject.activeSelf);
    }

    [Fact]
    public void CloseConfirmReturnsToStartWithBagPanelsAndPopUpsClosed()
    {
        StartGame();
        UIRoot root = UIRoot.Instance;
        Start().Btn_MissionClick();
        FinishChat();
        PanelBase panel = Engine.Build<PanelBase>();
        panel.Open();
        // A panel and an other pop-up are open when Yes is pressed, so the final check covers
        // closing both.
        root.OpenOther(() => { });
        root.Btn_ShowCloseConfirm();
        Assert.True(root.m_CWGo.activeSelf);
        Assert.Equal(Text(TextID.CloseMissionText), root.m_CWContent.text);
        root.Btn_CWYNYes();
        Assert.False(root.m_CWGo.activeSelf);
        Assert.True(Start().gameObject.activeSelf);
        Assert.Null(Now());
        Assert.False(Window<Window_Bag>(WindowName.Window_Bag).gameObject.activeSelf);
        Assert.False(panel.gameObject.activeSelf || root.m_PanelCloseGo.activeSelf || root.m_OtherCloseGo.activeSelf);
    }

    [Fact]
    public void GoNextUnlocksAndOpensTheNextMissionAndRecordsIt()
    {
        StartGame();
        Start().Btn_MissionClick();
        FinishChat();
        MissionBase first = Now();
        Engine.Build<PanelBase>(null, first.transform).Open();
        GameManager.Instance.GoNext();
        Engine.Step();
        // Unity's equality makes a destroyed object compare equal to null: one Step after GoNext
        // the first mission is gone.
        Assert.True(first == null);
        Engine.Build<PanelBase>(null, Now().transform).Open();
        UIRoot.Instance.Btn_ClosePanel(); // the finished mission's panel is off the stack
        // One close leaves no close button, so only the new mission's panel was on the stack.
        Assert.False(UIRoot.Instance.m_PanelCloseGo.activeSelf);
        Assert.Equal(MissionName.Mission2, Now().m_MissionName);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission2"));
        // The logged index is the finished mission's number, 1 here and 10 after mission 10.
        Assert.Contains("Analytics: mission_finished {mission_index=1}", Engine.Logs);
        Assert.Equal("LV\n----\n2", Start().m_TitleText.text);
        Assert.False(Start().m_LockGo.activeSelf);
    }

    [Fact]
    public void FinishingMissionTenCongratulatesAndYesRatesAndReturnsToStart()
    {
        StartGame();
        UIRoot root = UIRoot.Instance;
        Start().Btn_UnLockMission();
        // With every mission unlocked, Pre from mission 1 selects mission 10.
        Start().Btn_Pre();
        Start().Btn_MissionClick();
        FinishChat();
        GameManager.Instance.GoNext();
        Assert.Contains("Analytics: mission_finished {mission_index=10}", Engine.Logs);
        Assert.True(root.m_CWGo.activeSelf && root.m_CWYNGo.activeSelf);
        Assert.Equal(Text(TextID.Congratulations), root.m_CWTitleText.text);
        Assert.Equal(Text(TextID.OverMission), root.m_CWContent.text);
        root.Btn_CWYNYes();
        // Yes on the final congratulation opens the like link and returns to the start window.
        Assert.Contains("OpenURL: " + AppConst.LikeUrl, Engine.Logs);
        Assert.True(Start().gameObject.activeSelf);
        Assert.Null(Now());
    }

    [Theory]
    [InlineData("de-DE", "Werbung entfernen")]
    [InlineData("it-IT", "Remove Ads")]
    public void TheStartWindowShowsTheSystemLanguageOrEnglish(string culture, string removeAd)
    {
        // The culture is set before StartGame so the texts are chosen with it; Italian falls back
        // to English.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        StartGame();
        Assert.Equal(removeAd, Start().m_RemoveText.text);
    }

    [Fact]
    public void AMissingTextIdLogsAndShowsAnEmptyText()
    {
        StartGame();
        // 99 is cast to TextID with no text behind it: the text is set empty and an error is
        // logged.
        Start().m_RemoveText.SetText((TextID)99);
        Assert.Equal("", Start().m_RemoveText.text);
        Assert.Contains("Error: Language Not Found", Engine.Logs);
    }
}
