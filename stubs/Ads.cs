// Stand-in for the Google Mobile Ads, Unity Ads and Vungle SDKs: plain stand-ins, no ad is rebuilt.
// A requested ad is there a frame later; a shown ad is watched to its end and reported a frame later.
// StandIn.Ads holds what a test may change (networks with no ads, Unity Ads failing) and what was shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class Ads
    {
        /// <summary>False: no network ever has an ad (nothing loads, nothing is ready).</summary>
        public static bool Available = true;
        /// <summary>Per network, on top of Available.</summary>
        public static bool AdMobAvailable = true, UnityAdsAvailable = true, VungleAvailable = true;
        /// <summary>True: a Unity Ads show ends in ShowResult.Failed, a Vungle play in an incomplete view.</summary>
        public static bool Fail = false;
        /// <summary>Ads shown, in order: "AdMob interstitial", "UnityAds rewardedVideo", "Vungle placementId".</summary>
        public static readonly List<string> Shown = new List<string>();

        internal static bool AdMob { get { return Available && AdMobAvailable; } }
        internal static bool UnityAds { get { return Available && UnityAdsAvailable; } }
        internal static bool VungleAds { get { return Available && VungleAvailable; } }

        internal static void Reset()
        {
            Available = AdMobAvailable = UnityAdsAvailable = VungleAvailable = true;
            Fail = false;
            Shown.Clear();
            UnityEngine.Advertisements.Advertisement.Forget();
            Vungle.Forget();
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; private set; }
        public int Height { get; private set; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        bool m_Loaded, m_Hidden;
        public string AdUnitId { get; private set; }
        public AdPosition Position { get; private set; }
        /// <summary>On screen: an ad has loaded and Hide was not called since (or Show was).</summary>
        public bool IsShown { get { return m_Loaded && !m_Hidden; } }
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { AdUnitId = adUnitId; Position = position; }

        /// <summary>A frame later the ad is loaded (on screen unless hidden) and OnAdLoaded is raised, unless AdMob is unavailable.</summary>
        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (!StandIn.Ads.AdMob) { return; }
                m_Loaded = true;
                if (OnAdLoaded != null) { OnAdLoaded(this, EventArgs.Empty); }
            });
        }
        public void Show() { m_Hidden = false; }
        public void Hide() { m_Hidden = true; }
    }

    public class InterstitialAd
    {
        bool m_Loaded, m_Destroyed;
        public string AdUnitId { get; private set; }
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() => { if (!m_Destroyed && StandIn.Ads.AdMob) { m_Loaded = true; } });
        }
        public bool IsLoaded() { return m_Loaded && !m_Destroyed && StandIn.Ads.AdMob; }
        /// <summary>Shows a loaded ad: it is used up, and OnAdClosed follows a frame later.</summary>
        public void Show()
        {
            if (!IsLoaded()) { return; }
            m_Loaded = false;
            StandIn.Ads.Shown.Add("AdMob interstitial");
            Engine.Later(() => { if (!m_Destroyed && OnAdClosed != null) { OnAdClosed(this, EventArgs.Empty); } });
        }
        public void Destroy() { m_Destroyed = true; m_Loaded = false; }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool s_Ready;

        /// <summary>Ads (any placement) are ready a frame later, unless Unity Ads is unavailable.</summary>
        public static void Initialize(string gameId, bool testMode)
        {
            Engine.Later(() => s_Ready = true);
        }
        public static bool IsReady() { return IsReady(null); }
        public static bool IsReady(string placementId) { return s_Ready && StandIn.Ads.UnityAds; }

        public static void Show(ShowOptions options) { Show(null, options); }
        /// <summary>A frame later: Finished (Failed when not ready or StandIn.Ads.Fail); the placement stays ready.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            bool ready = IsReady(placementId);
            if (ready) { StandIn.Ads.Shown.Add("UnityAds " + (placementId ?? "default")); }
            ShowResult result = ready && !StandIn.Ads.Fail ? ShowResult.Finished : ShowResult.Failed;
            Engine.Later(() => { if (options != null && options.resultCallback != null) { options.resultCallback(result); } });
        }

        internal static void Forget() { s_Ready = false; }
    }
}

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView;
    public double TimeWatched;
}

public static class Vungle
{
    static HashSet<string> s_Loaded = new HashSet<string>();

    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string appId, string[] placements) { }
    /// <summary>The placement is available a frame later, unless Vungle is unavailable.</summary>
    public static void loadAd(string placement)
    {
        Engine.Later(() => { if (StandIn.Ads.VungleAds) { s_Loaded.Add(placement); } });
    }
    public static bool isAdvertAvailable(string placement) { return s_Loaded.Contains(placement) && StandIn.Ads.VungleAds; }
    /// <summary>Plays an available placement: onAdFinishedEvent a frame later; the placement stays available.</summary>
    public static void playAd(string placement)
    {
        if (!isAdvertAvailable(placement)) { return; }
        StandIn.Ads.Shown.Add("Vungle " + placement);
        AdFinishedEventArgs args = new AdFinishedEventArgs { IsCompletedView = !StandIn.Ads.Fail, TimeWatched = 30 };
        Engine.Later(() => { if (onAdFinishedEvent != null) { onAdFinishedEvent(placement, args); } });
    }

    internal static void Forget() { s_Loaded.Clear(); onAdFinishedEvent = null; }
}
