/*
 * Singleton UI hub that must be set up by Init before any other call. Init caches components and
 * builds paused, reusable tweens that ShowTip, ShowLoading and ShowClickEffect restart later.
 * Three close-tracking structures each drive their own shared close button: a stack of panels, a
 * list of mission-extension overlays whose last entry is the most recently shown, and a stack of
 * close actions. One confirm window serves every prompt: each Show method sets its text and stores
 * yes/no callbacks in fields, and the button handlers run them and then clear them.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRoot : MonoBehaviour {

    public static UIRoot Instance { get; private set; }

    public Image m_ClickEffectImage;
    public Text m_TipCountText;

    public Text m_TipText;

    public Text m_CWTitleText;
    public Text m_CWContent;
    public Text m_CWOKText;

    public Text m_CWYesText;
    public Text m_CWNoText;

    public RectTransform m_MissionPanel;
    public RectTransform m_MissionExtendsPanel;
    public RectTransform m_CommonPanel;
    public RectTransform m_WindowPanel;
    public RectTransform m_TopPanel;

    public RectTransform m_LoadingTrans;
    RectTransform m_TipTrans;
    RectTransform m_ClickEffectTrans;
    RectTransform m_OtherCloseTrans;
    RectTransform m_MECloseTrans;
    public GameObject m_LoadingGo;
    public GameObject m_CWGo;
    public GameObject m_CWYNGo;
    public GameObject m_CWOkGo;
    public GameObject m_PanelCloseGo;
    public GameObject m_MECloseGo;
    public GameObject m_OtherCloseGo;
    GameObject m_ClickEffectGo;
    public GameObject m_METipsGo;
    public GameObject m_AdMaskGo;

    PlayFrameBySprites m_ClickEffectAnim;

    GraphicRaycaster m_GraphicRaycast;
    /// <summary>
    /// Supplies the world camera used to turn the pointer position into panel coordinates.
    /// </summary>
    Canvas m_Canvas;

    Action m_YesCallback;
    Action m_NoCallback;
    Action m_OkCallback;

    /// <summary>
    /// Number of overlays currently shown; the overlay close button hides when it drops to zero.
    /// </summary>
    int m_MENowOpenCount;

    Stack<PanelBase> m_PanelStacks = new Stack<PanelBase>();
    /// <summary>
    /// Holds shown and hidden overlays alike. Closing moves an entry to the front and opening or
    /// reopening moves it to the end, so hidden ones stay in front and the last entry is the one
    /// CloseME() closes next.
    /// </summary>
    List<MissionExtendsBase> m_MissionExtends = new List<MissionExtendsBase>();
    /// <summary>
    /// Actions pushed by OpenOther and run newest first by CloseOther.
    /// </summary>
    Stack<Action> m_OtherCloseStacks=new Stack<Action>();

    public void Init() {
        // Instance is set here rather than on load, so any access to UIRoot.Instance before Init
        // sees null.
        Instance = this;
        m_Canvas = GetComponent<Canvas>();
        m_ClickEffectGo = m_ClickEffectImage.gameObject;
        m_ClickEffectTrans = m_ClickEffectImage.rectTransform;
        m_ClickEffectAnim = m_ClickEffectImage.GetComponent<PlayFrameBySprites>();
        m_GraphicRaycast = GetComponent<GraphicRaycaster>();
        m_TipTrans = m_TipText.rectTransform;
        m_MECloseTrans =m_MECloseGo.transform as RectTransform;
        m_OtherCloseTrans = m_OtherCloseGo.transform as RectTransform;

        // SetAutoKill(false) keeps these tweens alive after they finish so DORestart can replay
        // them. The pauses right after stop them from playing at startup.
        m_TipTrans.DOLocalMoveY(200, 3).SetAutoKill(false);
        // The tip rises 200 units while fading to transparent red over 3 seconds, and its text is
        // cleared when the fade ends.
        m_TipText.DOColor(new Color(1, 0, 0, 0), 3).SetAutoKill(false).OnComplete(() => { m_TipText.text = string.Empty; });
        m_TipText.DOPause(); m_TipTrans.DOPause();

        // One full turn per second at linear speed, looping forever.
        m_LoadingTrans.DORotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).SetAutoKill(false);
        m_LoadingTrans.DOPause();

        // Half-second fade of the click effect, restarted on every shown effect.
        m_ClickEffectImage.DOFade(0, 0.5f).SetAutoKill(false).Pause();
    }
    public void ShowClickEffect() {
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        pointer.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        // Raycasts the canvas at the mouse position to find what lies under the pointer.
        m_GraphicRaycast.Raycast(pointer, results);
        // Nothing is shown when the raycast hits nothing or the topmost hit sits on the "UI"
        // layer.
        if (results.Count <= 0 || LayerMask.LayerToName(results[0].gameObject.layer).Equals("UI")) {
            return;
        }
        Vector2 localPosition;
        // Converts the screen point into m_TopPanel's local space with the canvas camera, so the
        // effect lands under the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_TopPanel, pointer.position, m_Canvas.worldCamera, out localPosition);
        m_ClickEffectTrans.anchoredPosition = localPosition;
        // An effect that is already active replays its animation; an inactive one is only
        // activated.
        if (m_ClickEffectGo.activeInHierarchy) { m_ClickEffectAnim.Play(); }
        else { m_ClickEffectGo.SetActive(true); }
        m_ClickEffectImage.DORestart();
    }
    public void ShowTip(TextID TextId, bool restart = true) {
        m_TipText.SetText(TextId);
        // With restart false only the text changes, and both tweens keep their current state.
        if (restart) {
            m_TipTrans.DORestart();
            m_TipText.DORestart();
        }
    }
    public void ShowLoading() {
        m_LoadingTrans.DORestart();
        m_LoadingGo.SetActive(true);
    }
    public void CloseLoading() {
        m_LoadingTrans.DOPause();
        // Pausing stops the spin while hidden; ShowLoading restarts it from the beginning.
        m_LoadingGo.SetActive(false);
    }
    public void OpenOther(Action action) {
        m_OtherCloseStacks.Push(action);
        // The shared close button is brought to the front on every push so it stays above newly
        // opened content.
        if (!m_OtherCloseGo.activeInHierarchy) { m_OtherCloseGo.SetActive(true); }
        m_OtherCloseTrans.SetAsLastSibling();
    }
    public void CloseOther() {
        // Runs the most recent action and must follow an OpenOther, since Pop throws on an empty
        // stack.
        m_OtherCloseStacks.Pop()();
        if (m_OtherCloseStacks.Count <= 0) { m_OtherCloseGo.SetActive(false); }
    }

    public void SelectFreeTip() {
        // First prompts for a rating, then offers a reward ad once per mission, and opens the free
        // tip directly only when neither applies.
        if (!AppConst.IsApprise && AppConst.IsShowAd) {
            ShowAppraiseConfirm();
        }
        else if (AdManager.Instance.IsRewardAdReady() && !MissionManager.Instance.m_MissionNow.m_IsWatchAd) {
            ShowADConfirm();
        }
        else {
            Window_Tips tipWin = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
            tipWin.OpenFreeTip(MissionManager.Instance.m_MissionNow);
        }
    }

    #region 面板区
    public void ShowCloseButton(PanelBase panel) {
        // Panels pushed here are closed in reverse order by ClosePanel.
        m_PanelStacks.Push(panel);
        m_PanelCloseGo.SetActive(true);
    }
    public void ClosePanel() {
        // Closes the most recently pushed panel; Pop throws if none was pushed.
        m_PanelStacks.Pop().Close();
        if (m_PanelStacks.Count <= 0) { m_PanelCloseGo.SetActive(false); }
    }
    public void CloseAllpanel() {
        while (m_PanelStacks.Count > 0) {
            m_PanelStacks.Pop().Close();
        }
        m_PanelCloseGo.SetActive(false);
    }
    public void Btn_ClosePanel() {
        SoundManager.Instance.PlayButtonEffect();
        ClosePanel();
    }
    #endregion

    #region 小游戏区
    public METips OpenMETips(Sprite sprite) {
        // Opens the tips overlay with UIRoot as init object, then sets its image.
        METips tipsME = OpenMissionExtends<METips>(m_METipsGo, this);
        tipsME.ShowImage(sprite);
        return tipsME;
    }
    /// <summary>
    /// Reuses the instance whose m_MEName matches the prefab's name. Otherwise it instantiates the
    /// prefab under the overlay panel and initializes it with the init object, the prefab name and
    /// the bag-item details.
    /// </summary>
    public T OpenMissionExtends<T>(GameObject Go, UnityEngine.Object o, bool isBagitem = false, string bagitemName=null) where T : MissionExtendsBase {
        MissionExtendsBase me = m_MissionExtends.Find(a => a.m_MEName.Equals(Go.name));
        if (me == null) {
            GameObject g = Instantiate(Go);
            me = g.GetComponent<MissionExtendsBase>();
            me.transform.SetParent(m_MissionExtendsPanel, false);
            me.Init(o,Go.name,isBagitem,bagitemName);
            m_MENowOpenCount++;
        }
        else {
            m_MissionExtends.Remove(me);
            GameObject g = me.gameObject;
            // The count rises only when a hidden instance is shown again, so reopening a visible
            // one does not count it twice.
            if (!g.activeInHierarchy) {
                m_MENowOpenCount++;
                g.SetActive(true);
            }
            // Brings the reused overlay above its siblings.
            g.transform.SetAsLastSibling();
        }
        // Example: opening A then B gives [A, B] and count 2. CloseME() hides B, leaving [B, A]
        // and count 1. Reopening B gives [A, B] and count 2.
        m_MissionExtends.Add(me);
        if (!m_MECloseGo.activeInHierarchy) { m_MECloseGo.SetActive(true); }
        // Keeps the close button above every overlay.
        m_MECloseTrans.SetAsLastSibling();
        // Returns null when the instance is not a T.
        return me as T;
    }
    public bool GetMissionExtends<T>(string name,out T t) where T:MissionExtendsBase {
        // Also matches hidden overlays, since closed ones stay in the list; returns false when
        // nothing matches or the match is not a T.
        t =m_MissionExtends.Find(a => a.m_MEName.Equals(name)) as T;
        if (t== null) { return false; }
        else { return true; }
    }
    public void CloseMEWithBag() {
        MissionExtendsBase m = CloseME();
        // An overlay opened from a bag item tells the bag window which item closed, and the close
        // button drops behind the other overlays.
        if (m.m_IsBagItem) {
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).MEClose(m.m_BagItemName);
            m_MECloseTrans.SetAsFirstSibling();
        }
    }
    public MissionExtendsBase CloseME() {
        // Takes the last entry, the most recently shown overlay; an empty list makes the indexer
        // throw.
        MissionExtendsBase me = m_MissionExtends[m_MissionExtends.Count-1];
        CloseME(me);
        return me;
    }
    public void CloseME(MissionExtendsBase me) {
        me.Close();
        m_MENowOpenCount--;
        m_MissionExtends.Remove(me);
        // Moving the closed overlay to the front keeps hidden overlays ahead of shown ones.
        m_MissionExtends.Insert(0, me);
        if (m_MENowOpenCount <= 0) { m_MECloseGo.SetActive(false); }
    }
    public void ClearMissionExtends() {
        // Destroy takes effect at the end of the frame, so childCount does not change during this
        // loop.
        for (int i = 0; i < m_MissionExtendsPanel.childCount; i++) {
            Destroy(m_MissionExtendsPanel.GetChild(i).gameObject);
        }
        m_MissionExtends.Clear();
        // The list and count are reset together with the destroyed instances, so later opens
        // instantiate afresh.
        m_MENowOpenCount = 0;
        m_MECloseGo.SetActive(false);
    }
    /// <summary>
    /// Discards the queued close actions without calling them.
    /// </summary>
    public void CloseAllPop() {
        while (m_OtherCloseStacks.Count > 0) {
            m_OtherCloseStacks.Pop();
        }
        // The shared button is hidden directly because no action is left to close.
        m_OtherCloseGo.SetActive(false);
    }
    #endregion

    #region 窗口区

    /// <summary>
    /// The OK group and the yes/no group exclude each other; each opener shows one group and hides
    /// the other.
    /// </summary>
    void OpenCWOk() {
        m_CWOKText.SetText(TextID.Ok);
        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);
        m_CWGo.SetActive(true);
    }
    void OpenCWYesNo() {
        m_CWYesText.SetText(TextID.Yes);
        m_CWNoText.SetText(TextID.Cancel);
        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);
        m_CWGo.SetActive(true);
    }

    public void ShowCongratulation() {
        m_CWTitleText.SetText(TextID.Congratulations);
        m_CWContent.SetText(TextID.OverMission);
        // Both answers return to the start screen, and yes first opens the rating link.
        m_YesCallback = CongratulationYesCallback;
        m_NoCallback = CongratulationNoCallback;
        OpenCWYesNo();
    }
    void CongratulationYesCallback() {
        Application.OpenURL(AppConst.LikeUrl);
        CongratulationNoCallback();
    }
    void CongratulationNoCallback() {
        GameManager.Instance.BackToStart();
    }

    public void ShowAppraiseConfirm() {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.Appraise);
        // Only yes gets a callback, so no just closes the window.
        m_YesCallback = AppraiseYesCallback;
        OpenCWYesNo();
    }
    void AppraiseYesCallback() {
        Application.OpenURL(AppConst.LikeUrl);
        // Persisted and mirrored in AppConst.IsApprise so SelectFreeTip stops prompting for a
        // rating.
        PlayerPrefs.SetInt("IsApprise", 1);
        AppConst.IsApprise = true;
    }

    public void ShowADConfirm() {
        m_CWTitleText.SetText(TextID.TrappedTitle);
        m_CWContent.SetText(TextID.Trapped);
        m_YesCallback = ADConfirmYesCallback;
        OpenCWYesNo();
        // Set after OpenCWYesNo, which would otherwise overwrite the yes label with the default
        // text.
        m_CWYesText.SetText(TextID.Watch);
    }
    void ADConfirmYesCallback() {
        // Marked before the ad is shown so this mission gets no further ad offer; the free tip
        // opens in the ad's callback.
        MissionManager.Instance.m_MissionNow.m_IsWatchAd = true;
        AdManager.Instance.ShowRewardAd(() => {
            Window_Tips tipWin = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
            tipWin.OpenFreeTip(MissionManager.Instance.m_MissionNow);
        });
    }

    public void ShowTipUseConfirm() {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.ConfirmUseTip);
        m_YesCallback = TipUseConfirmYesCallback;
        OpenCWYesNo();
    }
    void TipUseConfirmYesCallback() {
        // Decrements the stored tip count (read with a default of 0). It then records under the
        // mission's name plus "TIP" that this mission's full tip is unlocked, which Btn_ShowTip
        // checks.
        PlayerPrefs.SetInt(AppConst.TipCount, PlayerPrefs.GetInt(AppConst.TipCount, 0) - 1);
        PlayerPrefs.SetInt(MissionManager.Instance.m_MissionNow.ToString() + "TIP", 1);
        RefreshTipCount();
        Window_Tips tipWin = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
        tipWin.OpenFullTip(MissionManager.Instance.m_MissionNow);
    }

    public void ShowConnectionFailed() {
        m_CWTitleText.text = "Connection Failed";
        m_CWContent.text = "Connection Failed, Please try again or check your internet connection.";
        // Stops and hides the loading spinner before the error shows. No OK callback is assigned,
        // so OK only closes the window.
        CloseLoading();
        OpenCWOk();
    }
    #endregion

    public void RefreshTipCount() {
        // Shows the stored tip count, which defaults to 0.
        m_TipCountText.text = PlayerPrefs.GetInt(AppConst.TipCount, 0).ToString();
    }

    public void Btn_ShowCloseConfirm() {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.CloseMissionText);
        m_YesCallback = CloseConfirmYesCallback;
        SoundManager.Instance.PlayButtonEffect();
        OpenCWYesNo();
    }
    void CloseConfirmYesCallback() {
        GameManager.Instance.BackToStart();
    }

    public void Btn_ShowTip() {
        SoundManager.Instance.PlayButtonEffect();
        // Does nothing outside a mission.
        if (MissionManager.Instance.m_MissionNow == null) { return; }
        // Missions ordered before Mission3 in the enum get the free panel. Later ones open the
        // full tip once it is unlocked, and the selection panel otherwise.
        if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.Mission3) {
            Window_Tips tipWin = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
            tipWin.OpenFreePanel();
        }
        else {
            if (PlayerPrefs.GetInt(MissionManager.Instance.m_MissionNow.ToString() + "TIP", 0) == 1) {
                Window_Tips tipWin = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
                tipWin.OpenFullTip(MissionManager.Instance.m_MissionNow);
            }
            else {
                Window_Tips tipWin = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
                tipWin.OpenSelectionPanel();
            }
        }
    }

    public void Btn_CWYNYes() {
        SoundManager.Instance.PlayButtonEffect();
        // Both callbacks are cleared even if only one ran, so a stale callback cannot fire on a
        // later prompt.
        if (m_YesCallback != null) {
            m_YesCallback();
        }
        m_YesCallback = null;
        m_NoCallback = null;
        m_CWGo.SetActive(false);
    }
    public void Btn_CWYNNo() {
        SoundManager.Instance.PlayButtonEffect();
        if (m_NoCallback != null) {
            m_NoCallback();
        }
        m_NoCallback = null;
        m_YesCallback = null;
        m_CWGo.SetActive(false);
    }
    public void Btn_CWOKOk() {
        SoundManager.Instance.PlayButtonEffect();
        if (m_OkCallback != null) { m_OkCallback(); }
        m_OkCallback = null;
        m_CWGo.SetActive(false);
    }

    public void Btn_MissionExtendsClose() {
        SoundManager.Instance.PlayButtonEffect();
        CloseMEWithBag();
    }
    public void Btn_OtherCloseClick() {
        SoundManager.Instance.PlayButtonEffect();
        CloseOther();
    }

}
