/*
 * Drives all advertising: an AdMob banner and interstitial, Unity Ads and Vungle for rewarded
 * video, and a server switch that can turn interstitials off. Init creates the ad objects and
 * requests an AdInfo, whose callback sets AppConst.IsShowAd. StartTimer runs a once-per-second
 * coroutine. That coroutine shows an interstitial when its counter reaches AppConst.NormalAdCd and
 * reloads the banner every AppConst.BannerFlashTime seconds. ShowAd and ShowRewardAd pause the
 * music and clear m_CanShowPausePanel while an ad is up, and the close and finish callbacks resume
 * the music and set the flag back. The handleFinished and handleFailed delegates are shared by the
 * interstitial, Unity Ads and Vungle paths.
 */
using UnityEngine;
using System.Collections;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using System.Collections.Generic;

[Serializable]
public class AdInfo
{
    /// <summary>
    /// Defaults to true, so a failed config request still leaves interstitials enabled, because
    /// that request hands back a freshly constructed AdInfo.
    /// </summary>
    public bool showInters = true;
    public string chinaView = string.Empty;
    public string moregame = string.Empty;
}

public class AdManager : MonoBehaviour
{
    enum ADMobInfo
    {
        InterClosed, RewardClosed, Reward
    }

    public static AdManager Instance { get; private set; }

    /// <summary>
    /// Pending callbacks for the ad currently showing; HandleShowResult and the Vungle finish event
    /// consume them.
    /// </summary>
    System.Action handleFinished, handleFailed;

    /// <summary>
    /// Cleared when an ad is actually shown and set again when an ad closes or finishes; it is
    /// internal so other classes can check it.
    /// </summary>
    internal bool m_CanShowPausePanel = true;

    //mediation
    Queue<ADMobInfo> m_AdmobInfos = new Queue<ADMobInfo>();

    /// <summary>
    /// 底部广告
    /// </summary>
    BannerView m_MobBanner;
    /// <summary>
    /// Set once AdMob reports the banner loaded; ShowBanner does nothing until then.
    /// </summary>
    bool m_MobBannerLoaded;
    public bool m_IsInit { get; private set; }

    public AdSize m_NormalBannerSize { get; private set; }
    InterstitialAd m_MobInterstitial;
    AdRequest m_Request;

    int m_MobBannerTimer;
    /// <summary>
    /// 插屏
    /// </summary>
    int m_Timer;
    /// <summary>
    /// Counts seconds. StartTimer sets m_Timer to NormalAdCd, so the first pass raises it to
    /// NormalAdCd + 1 and tries an interstitial at once. ShowAd only resets m_Timer when it
    /// actually shows something, so while no ad is ready the check fires again every second.
    /// </summary>
    IEnumerator Timer()
    {
        while (true)
        {
            m_Timer++;
            m_MobBannerTimer++;
            if (m_Timer >= AppConst.NormalAdCd)
            {
                ShowAd();
            }
            if (m_MobBannerTimer >= AppConst.BannerFlashTime)
            {
                FlashMobBanner();
            }

            yield return new WaitForSeconds(1f);
        }

    }

    /// <summary>
    /// Must run before any other AdManager call, because it assigns Instance and creates
    /// m_MobBanner and m_MobInterstitial, which the other methods dereference.
    /// HttpRequestManager.Instance has to be set already.
    /// </summary>
    public void Init()
    {
        Instance = this;
        m_NormalBannerSize = AdSize.Banner;
        Advertisement.Initialize(AppConst.UnityAdId, AppConst.AdTestMode);
        m_Request = new AdRequest.Builder().Build();
        m_MobBanner = new BannerView(AppConst.MobBannerId, m_NormalBannerSize,
           AdPosition.Bottom);
        m_MobBanner.OnAdLoaded += OnMobNormalBannerLoaded;
        m_MobBanner.LoadAd(m_Request);

        //inter
        LoadAdmobInter();

        //reward
        Vungle.onAdFinishedEvent += onVungleInterFinishedEvent;
        // Vungle placements 0 and 1 are both preloaded; only index 1 is used for rewarded playback
        // here.
        Vungle.init(AppConst.VungleId, AppConst.VungleAdIds);
        Vungle.loadAd(AppConst.VungleAdIds[0]);
        Vungle.loadAd(AppConst.VungleAdIds[1]);

        // Chinese-language devices fetch the ad config from AppConst.AdUrlCN and all others from
        // AppConst.AdUrl. Passing true means a failed request still calls RequestInit with a
        // default AdInfo.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                HttpRequestManager.Instance.Request<AdInfo>(AppConst.AdUrlCN, (info) => { RequestInit(info); }, true);
                break;
            default:
                HttpRequestManager.Instance.Request<AdInfo>(AppConst.AdUrl, (info) => { RequestInit(info); }, true);
                break;
        }


        // Set as soon as the requests are issued; the banner, the interstitial and the config may
        // still be loading.
        m_IsInit = true;

    }
    /// <summary>
    /// 设置各种网络参数
    /// </summary>
    /// <param name="info"></param>
    public void RequestInit(AdInfo info)
    {
        // Only showInters is applied; when it is false, ShowAd returns without showing anything.
        AppConst.IsShowAd = info.showInters;
    }


    /// <summary>
    /// Destroys any previous interstitial before creating and loading a new one, so only one
    /// instance carries the close handler at a time.
    /// </summary>
    void LoadAdmobInter()
    {
        if (m_MobInterstitial != null)
        {
            m_MobInterstitial.Destroy();
        }
        m_MobInterstitial = new InterstitialAd(AppConst.MobInterstitialId);
        m_MobInterstitial.OnAdClosed += OnMobInterClosed;
        m_MobInterstitial.LoadAd(m_Request);
    }

    void FlashMobBanner()
    {
        m_MobBanner.LoadAd(m_Request);
        m_MobBannerTimer = 0;
    }

    public bool IsRewardAdReady()
    {
        // Ready if either the Unity Ads reward placement or the second Vungle placement can play;
        // ShowRewardAd tries them in the same order.
        if (Advertisement.IsReady(AppConst.UnityRewardPlaceId) || Vungle.isAdvertAvailable(AppConst.VungleAdIds[1]))
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public void StartTimer()
    {
        if (AppConst.IsBuyAd)
        {
            return;
        }
        // Stopping first keeps a single Timer coroutine running if StartTimer is called twice; the
        // string overload matches the named StartCoroutine call.
        StopCoroutine("Timer");
        m_Timer = AppConst.NormalAdCd;
        m_MobBannerTimer = 0;
        ShowBanner();
        StartCoroutine("Timer");
    }

    public void StopTimer()
    {
        RemoveBanner();
        StopCoroutine("Timer");
    }

    public void ShowAd()
    {
        if (!AppConst.IsShowAd)
        {
            return;
        }
        // Clears any leftover reward callbacks so an interstitial never triggers a reward.
        handleFinished = handleFailed = null;
        if (m_MobInterstitial.IsLoaded())
        {
            m_MobInterstitial.Show();
        }
        else
        {
            // When the interstitial is not loaded, another AdMob request is made for the next
            // attempt, and Unity Ads' default placement is used for this one.
            m_MobInterstitial.LoadAd(m_Request);
            if (Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                handleFailed = () =>
                {
                    SoundManager.Instance.Play();
                };
                Advertisement.Show(options);
            }
            else
            {
                // Nothing was shown, so the music, the pause flag and m_Timer stay as they are,
                // and Timer retries a second later.
                return;
            }

        }



        m_CanShowPausePanel = false;
        SoundManager.Instance.Stop();
        m_Timer = 0;
    }

    public void ShowRewardAd(System.Action Finished)
    {
        // Unity Ads is tried first, and if its show fails, handleFailed switches to Vungle.
        // handleFinished stays set through that switch, so the Vungle finish event can still grant
        // the reward.
        handleFinished = Finished;
        handleFailed = null;

        if (Advertisement.IsReady(AppConst.UnityRewardPlaceId))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            handleFailed = () =>
            {
                RewardUnityFailed();
            };
            Advertisement.Show(AppConst.UnityRewardPlaceId, options);
        }
        else if (!RewardUnityFailed())
        {
            // When neither network is ready, the reward callback stays stored but is not called,
            // and audio is not paused.
            return;
        }

        m_CanShowPausePanel = false;

        SoundManager.Instance.Stop();

    }

    /// <summary>
    /// Plays the rewarded Vungle placement if one is cached; returns false when nothing could be
    /// shown.
    /// </summary>
    bool RewardUnityFailed()
    {
        if (Vungle.isAdvertAvailable(AppConst.VungleAdIds[1]))
        {
            Vungle.playAd(AppConst.VungleAdIds[1]);
            return true;
        }
        return false;

    }

    public void ShowBanner()
    {
        if (AppConst.IsBuyAd)
        {
            return;
        }
        if (m_MobBannerLoaded)
        {
            m_MobBanner.Show();
        }
        else
        {
            return;
        }
        // The ad mask is only activated when the banner actually showed.
        UIRoot.Instance.m_AdMaskGo.SetActive(true);

    }

    public void RemoveBanner()
    {
        UIRoot.Instance.m_AdMaskGo.SetActive(false);
        m_MobBanner.Hide();
    }


    /// <summary>
    /// Finished runs the reward callback and Failed runs the failure callback; any other result,
    /// such as Skipped, runs neither. Every result then restores the pause flag and the music.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (handleFinished != null)
                {
                    handleFinished();
                }
                // Cleared after use so one reward callback fires at most once.
                handleFinished = null;
                break;
            case ShowResult.Failed:
                if (handleFailed != null)
                {
                    handleFailed();
                }
                handleFailed = null;
                break;
        }
        m_CanShowPausePanel = true;
        SoundManager.Instance.Play();
    }

    /// <summary>
    /// Drains every queued AdMob event. InterClosed reloads a fresh interstitial and restores the
    /// audio and the pause flag.
    /// </summary>
    void HandleMobInfo()
    {
        while (m_AdmobInfos.Count > 0)
        {
            ADMobInfo info = m_AdmobInfos.Dequeue();
            switch (info)
            {
                case ADMobInfo.InterClosed:

                    {
                        LoadAdmobInter();
                        SoundManager.Instance.Play();
                        m_CanShowPausePanel = true;
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// mediation Mob callback
    /// </summary>
    public void OnMobNormalBannerLoaded(object sender, EventArgs args)
    {
        // Records readiness. Players who bought ad removal get the banner hidden; everyone else
        // gets the ad mask enabled.
        m_MobBannerLoaded = true;
        if (AppConst.IsBuyAd)
        {
            m_MobBanner.Hide();
        }
        else
            UIRoot.Instance.m_AdMaskGo.SetActive(true);
    }

    public void OnMobInterClosed(object sender, EventArgs args)
    {
        // Queues the event and processes it 0.1 seconds later through Invoke, so the handling runs
        // from a MonoBehaviour callback rather than inside the SDK event.
        m_AdmobInfos.Enqueue(ADMobInfo.InterClosed);
        Invoke("HandleMobInfo", 0.1f);
    }

    public void OnMobRewardClosed(object sender, EventArgs args)
    {
        m_AdmobInfos.Enqueue(ADMobInfo.RewardClosed);
        Invoke("HandleMobInfo", 0.1f);
    }
    public void OnMobReward(object sender, EventArgs args)
    {
        m_AdmobInfos.Enqueue(ADMobInfo.Reward);
        Invoke("HandleMobInfo", 0.1f);
    }

    /// <summary>
    /// mediation vungle callback
    /// </summary>
    public void onVungleInterFinishedEvent(string placeId, AdFinishedEventArgs arg)
    {
        // The reward only runs when the player watched the whole Vungle ad; the callback is
        // cleared either way.
        if (handleFinished != null && arg.IsCompletedView)
        {
            handleFinished();
        }
        handleFinished = null;
        SoundManager.Instance.Play();
        m_CanShowPausePanel = true;
    }


    public void OnGDTInterClosed(string msg)
    {
        SoundManager.Instance.Play();
        m_CanShowPausePanel = true;
    }

}
