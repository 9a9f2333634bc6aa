/*
 * Boots the game. Start attaches every manager component to this GameObject, loads saved flags
 * from PlayerPrefs into AppConst, initializes the managers in a fixed order and opens the start
 * window. StartMission, GoNext and BackToStart then move between the start screen and the missions
 * through MissionManager and WindowManager.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{

    public static GameManager Instance { get; private set; }

    public WindowManager m_WindowManager { get; private set; }

    public MissionManager m_MissionManager { get; private set; }

    public AdManager m_AdManager { get; private set; }

    public CoroutineManager m_Coroutinemanager { get; private set; }

    public IAPManager m_IAPManager { get; private set; }

    public HttpRequestManager m_HttpManager { get; private set; }

    public LanguageManager m_LanguageManager { get; private set; }

    public UIRoot m_UIRoot { get; private set; }

    public SoundManager m_SoundManager { get; private set; }

    public Window_Start m_WindowStart { get; private set; }



    void Start()
    {
        Instance = this;
        m_UIRoot = GameObject.Find("UIRoot").GetComponent<UIRoot>();
        m_WindowManager = gameObject.AddComponent<WindowManager>();
        m_Coroutinemanager = gameObject.AddComponent<CoroutineManager>();
        m_HttpManager = gameObject.AddComponent<HttpRequestManager>();
        m_LanguageManager = gameObject.AddComponent<LanguageManager>();
        m_AdManager = gameObject.AddComponent<AdManager>();
        m_IAPManager = gameObject.AddComponent<IAPManager>();
        m_MissionManager = gameObject.AddComponent<MissionManager>();
        m_SoundManager = gameObject.AddComponent<SoundManager>();

        // Any nonzero stored value means true; a missing key reads as 0.
        AppConst.IsApprise =
            PlayerPrefs.GetInt("IsApprise") == 0 ? false : true;
        AppConst.IsBuyAd = PlayerPrefs.GetInt(ProductName.r9_remove_ad.ToString(), 0) == 0 ? false : true;
   
        // Inverted: a stored 0, including a missing key, means sound is on, so sound defaults to
        // enabled.
        AppConst.IsOpenSound = PlayerPrefs.GetInt("Sound") == 0 ? true : false;
        // The first mission is marked unlocked on every launch.
        PlayerPrefs.SetInt(MissionName.Mission1.ToString(), 1);

        // Order matters here. HttpRequestManager must be initialized before AdManager.Init, which
        // requests its config through HttpRequestManager.Instance, and MissionManager.Init reads
        // m_UIRoot.
        m_LanguageManager.Init();
        m_HttpManager.Init();
        m_Coroutinemanager.Init();
        m_UIRoot.Init();
        m_WindowManager.Init();
        m_MissionManager.Init();
        m_IAPManager.Init();
        m_AdManager.Init();
        m_SoundManager.Init();


        //开启窗口
        m_WindowStart = m_WindowManager.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    

    public void StartMission(MissionName name)
    {

        m_MissionManager.OpenMission<MissionBase>(name);
        m_WindowManager.CloseWindow(WindowName.Window_Start, false);
    }

    public void GoNext()
    {
        // Relies on consecutive enum values: if the current mission's value is 3, the next mission
        // is whichever member has value 4.
        MissionName nextMission = (MissionName)((int)m_MissionManager.m_MissionNow.m_MissionName + 1);

        //统计
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("mission_index", (int)nextMission);
        // Sent before the range check, so finishing the last mission reports an index one past the
        // final member.
        Analytics.CustomEvent("mission_finished", parameters);


        // Past the last defined member there is no next mission, so the congratulation screen is
        // shown instead.
        if (Enum.IsDefined(typeof(MissionName), nextMission))
        {
            // Saves the unlock under the enum name, the same key pattern Start uses for Mission1.
            PlayerPrefs.SetInt(nextMission.ToString(), 1);
            m_WindowStart.UnLockMission();
            //更新window
            m_MissionManager.CloseMissionNow();
            UIRoot.Instance.CloseAllpanel();
            m_MissionManager.OpenMission<MissionBase>(nextMission);
        }
        else
        {
            UIRoot.Instance.ShowCongratulation();
        }

    }

    public void BackToStart()
    {
        // Assumes a mission is open, since CloseMissionNow dereferences the current mission.
        m_MissionManager.CloseMissionNow();
        m_WindowManager.OpenWindow<Window_Start>(WindowName.Window_Start);

        m_WindowManager.CloseWindow(WindowName.Window_Bag, false);
        UIRoot.Instance.CloseAllpanel();

        UIRoot.Instance.CloseAllPop();
    }

}
