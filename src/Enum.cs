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
