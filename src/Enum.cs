/// <summary>
/// \~chinese 道具类型
/// \~english Item Type
/// </summary>
public enum ItemType
{
    None,
    Normal,
    Tip,
    Combi,
    Split,
    MissionExtension
}

/// <summary>
/// 切换状态
/// </summary>
public enum PlayFrameType
{
    None,
    Repeat,//运动到终点后，和起点对换切换状态循环
    PingPong,//运动到终点后，返回起点
}

/// <summary>
/// 切换状态达成后
/// </summary>
public enum PlayFrameEndType
{
    None,
    Disable,
    Destroy
}

/// <summary>
/// 关卡名字
/// </summary>
public enum MissionName
{
    /// <summary>
    /// Names double as save keys holding 1 when unlocked; the start window assumes exactly ten.
    /// </summary>
    Mission1,
    Mission2,
    Mission3,
    Mission4,
    Mission5,
    Mission6,
    Mission7,
    Mission8,
    Mission9,
    Mission10
}

/// <summary>
/// 道具名
/// </summary>
public enum ProductName
{
    /// <summary>
    /// Values match the tip count bought and the number passed by the store buttons; 0 is the ad
    /// removal.
    /// </summary>
    r9_remove_ad = 0,
    r9_2_tips = 2,
    r9_5_tips = 5,
    r9_8_tips = 8
}

/// <summary>
/// 多语言文本ID
/// </summary>
public enum TextID
{
    /// <summary>
    /// Numeric values are the IDs in Resources/LanguageText.json; append new ones at the end.
    /// </summary>
    Ok,
    Yes,
    Cancel,
    Congratulations,
    OverMission,
    Appraise,
    TrappedTitle,
    Trapped,
    Watch,
    ConfirmUseTip,
    CloseMissionText,
    FreeTip,
    FullTip,
    PurchaseTips2,
    PurchaseTips5,
    PurchaseTips8,
    RemoveAd,
    RestorePurchase,
    RestorePurchaseSuccess,
    RestorePurchaseFailed
}

/// <summary>
/// 窗口名（同时是AppConst.WindowPath下的预制体名）
/// </summary>
public enum WindowName
{
    Window_Start,
    Window_Bag,
    Window_Chat,
    Window_Tips
}

/// <summary>
/// 声音名（顺序对应SoundManager中的下标）
/// </summary>
public enum SoundClipName
{
    BGM,//0 背景音乐
    Button,//1 按钮
    GetItem//2 获得道具
}

/// <summary>
/// 进入方式
/// </summary>
public enum StartType
{
    Mission
}
