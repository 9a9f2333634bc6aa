using UnityEngine;

/// <summary>
/// Holds only static settings. The non-readonly ones (IsShowAd, IsBuyAd, IsApprise, IsOpenSound,
/// BannerFlashTime, MoreGameUrl) can change at runtime and are shared by every reader. The path
/// constants end in a slash, so file names are appended directly.
/// </summary>
public class AppConst : MonoBehaviour
{
    //预制体
    /// <summary>
    /// windows预制体路径
    /// </summary>
    public static readonly string WindowPath = "Prefabs/Windows/";
    /// <summary>
    /// 关卡预制体路径
    /// </summary>
    public static readonly string MissionPath = "Prefabs/Missions/";

    //读表
    /// <summary>
    /// 数据表文件路径
    /// </summary>
    public static readonly string TextsPath = "Texts/";

    /// <summary>
    /// 声音路径
    /// </summary>
    public static readonly string SoundPath = "Sounds/";



    //广告
    public static readonly int NormalAdCd = 180;
    /// <summary>
    /// 是否开启广告
    /// </summary>
    public static bool IsShowAd = true;
    /// <summary>
    /// 是否禁用广告
    /// </summary>
    public static bool IsBuyAd = false;

    /// <summary>
    /// 是否显示好评框
    /// </summary>
    public static bool IsApprise = false;

    /// <summary>
    /// 是否开启声音
    /// </summary>
    public static bool IsOpenSound = true;

    /// <summary>
    /// 广告测试模式：日本 和国内 也会 有广告
    /// </summary>
    public static readonly bool AdTestMode = false;

    /// <summary>
    /// 广告条请求地址 国内
    /// </summary>
    public static readonly string AdUrlCN = "http://api.ads-cn.example/littlegame.php?gameid=67";
    /// <summary>
    /// 广告条请求地址 日本，欧美等
    /// </summary>
    public static readonly string AdUrl = "http://api.ads.example/littlegame.php?gameid=67";
    /// <summary>
    /// UnityAd广告位
    /// </summary>
    public static readonly string UnityRewardPlaceId = "rewardedVideo";

    /// <summary>
    /// banner刷新时间，单位秒
    /// </summary>
    public static int BannerFlashTime = 30;

    /// <summary>
    /// Google play 网址
    /// </summary>
    public static readonly string LikeUrl= "https://play.google.com/store/apps/details?id=com.example.escape.ggplay";
    /// <summary>
    /// 更多应用网址
    /// </summary>

    public static string MoreGameUrl = "https://play.google.com/store/apps/developer?id=ExampleStudio";

    /// <summary>
    /// UnityAdsID
    /// </summary>
    public static readonly string UnityAdId = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// 横幅广告Id
    /// </summary>
    public static readonly string MobBannerId = "YOUR_ADMOB_BANNER_ID";
    /// <summary>
    /// 插入广告位Id
    /// </summary>
    public static readonly string MobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";

    /// <summary>
    /// Id VungleAds
    /// </summary>
    public static readonly string VungleId = "YOUR_VUNGLE_APP_ID";
    /// <summary>
    /// Fixed at two entries. Only indexes 0 and 1 are valid.
    /// </summary>
    public static readonly string[] VungleAdIds = new string[2] {"YOUR_VUNGLE_DEFAULT_PLACEMENT", "YOUR_VUNGLE_REWARD_PLACEMENT" };




    /// <summary>
    /// 剩余吐司数量
    /// </summary>
    public static readonly string FreeTipCount = "FreeTipCount";

    /// <summary>
    /// 吐司数量
    /// </summary>
    public static readonly string TipCount = "TipCount";

}
