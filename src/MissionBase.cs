/*
 * Base for a mission scene: Init stores the manager and name, Open shows the scene, opens the bag
 * and chat windows and starts the ad timer after the first chat, and Close empties the bag and
 * stops that timer. Update plays a click effect on every left-button press while the scene is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡基类
/// </summary>
public partial class MissionBase:MonoBehaviour
{
    /// <summary>
    /// 关卡名
    /// </summary>
    public MissionName m_MissionName { get ; private set ; }

    /// <summary>
    /// 广告
    /// </summary>
    public AdManager m_AdManager { get; private set; }

    /// <summary>
    /// 关卡管理器
    /// </summary>
    protected MissionManager m_manager { get; private set; }

    /// <summary>
    /// 背包
    /// </summary>
    public Window_Bag m_Bag { get; private set; }

    /// <summary>
    /// 聊天
    /// </summary>
    public Window_Chat m_Chat { get; private set; }

    /// <summary>
    /// 提示图片
    /// </summary>
    public Sprite[] m_TipSprites;

    /// <summary>
    /// 可组合物体信息
    /// </summary>
    [SerializeField]
    public CSInfo[] m_CombiInfos;

    /// <summary>
    /// 可分离物体信息
    /// </summary>
    [SerializeField]
    public CSInfo[] m_SplitInfos;

    /// <summary>
    /// 子关卡
    /// </summary>
    [SerializeField]
    public MEInfo[] m_MEinfos;

    /// <summary>
    /// 聊天
    /// </summary>
    [SerializeField]
    public ChatDatas[] m_ChatDatas;

    /// <summary>
    /// 是否看过广告
    /// </summary>
    [HideInInspector]
    public bool m_IsWatchAd = false;

    public virtual void Open()
    {
        gameObject.SetActive(true);
        // m_Bag and m_AdManager are assigned only here, so Close and any panel reaching the bag
        // must run after Open.
        m_Bag = WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
        UIRoot.Instance.RefreshTipCount();
        UIRoot.Instance.ClearMissionExtends();
        UIRoot.Instance.m_PanelCloseGo.SetActive(false);
        m_AdManager = AdManager.Instance;
        // Releases assets that are no longer referenced when a mission opens.
        Resources.UnloadUnusedAssets();
        m_Chat = WindowManager.Instance.OpenWindow<Window_Chat>(WindowName.Window_Chat);
        // m_ChatDatas must hold at least one entry; the first is played, and the ad timer starts
        // only from its completion callback, not when the scene appears.
        m_Chat.OpenWindow(m_ChatDatas[0],()=> 
        {
            m_AdManager.StartTimer();
        });
    }

    public virtual void Init(MissionManager manager,MissionName name)
    {
        m_manager = manager;
        m_MissionName = name;
    }

    public virtual void Close()
    {
        // Throws if Open never ran, since m_Bag and m_AdManager would still be null.
        m_Bag.Clear();
        m_AdManager.StopTimer();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            UIRoot.Instance.ShowClickEffect();
        }
    }
}
