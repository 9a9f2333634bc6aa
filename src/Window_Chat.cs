/*
 * Runs the dialogue panel. It shows one line at a time with a typewriter tween, puts the speaker's
 * portrait and name in one of two slots, and advances on each click. OpenWindow stores the data
 * and starts the first line a frame later. Btn_ContentClick either finishes the current typing or
 * calls SetContentText for the next line, and Close resets the slots and runs the finish callback
 * once.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// \~chinese 对话面板
/// \~english Chat
/// </summary>
public class Window_Chat : WindowBase
{
    public Image[] m_ChacaterImages;
    public Text[] m_ChacaterNames;
    public Text m_ContentText;
    private RectTransform[] m_CharacterNameBgTrans;
    private RectTransform m_ContentTextTrans;
    public RectTransform m_CursorTrans;

    private ChatDatas m_datas;
    private float m_PerWordTime = 0.1f;//每个字的打字时间
    private float m_NameBgHeight;
    private int m_nowIndex;
    /// <summary>
    /// Slot, 0 or 1, of the last speaker with a portrait; it starts at 1 so the first portrait
    /// speaker lands in slot 0.
    /// </summary>
    private int m_characterIndex = 1;
    private bool m_isTypeWord;//正在打字
    /// <summary>
    /// Set once the first line is shown; clicks before that are ignored.
    /// </summary>
    private bool m_isBegin;

    private Action m_FinishedCallBack;

    public override void Init(WindowManager manager, WindowName name)
    {
        base.Init(manager, name);
        m_ContentTextTrans = m_ContentText.rectTransform;
        m_CharacterNameBgTrans = new RectTransform[m_ChacaterNames.Length];
        for (int i = 0; i < m_ChacaterNames.Length; i++)
        {
            // Each name's background is its parent RectTransform, which is later resized to fit
            // the name.
            m_CharacterNameBgTrans[i] = m_ChacaterNames[i].rectTransform.parent as RectTransform;
        }
        // The cursor bob is built once, kept alive and paused, so each OpenWindow can replay it
        // and Close can pause it.
        m_CursorTrans.DOAnchorPosY(-80, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false).Pause();
        m_NameBgHeight = m_CharacterNameBgTrans[0].sizeDelta.y;
    }

    /// <summary>
    /// \~chinese 打开面板
    /// \~english Open Window
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="FinishedCallBack">对话结束回调（当前用于返回操作对象的实例化）</param>
    public void OpenWindow(ChatDatas datas, Action FinishedCallBack = null)
    {
        if (!gameObject.activeInHierarchy)
        {
            Open();
        }
        // Empty dialogue closes the window at once, so no line index is ever read.
        if (datas.m_NPCChatData.Length == 0)
        {
            WindowManager.Instance.CloseWindow(WindowName.Window_Chat);
            return;
        }
        m_FinishedCallBack = FinishedCallBack;
        m_CursorTrans.DOPlayForward();
        m_datas = datas;
        // The first line is set one frame after opening, and clicks stay ignored until then.
        StartCoroutine(DelayStart());
    }

    private IEnumerator DelayStart()
    {
        yield return 0;
        SetContentText();
        m_isBegin = true;
    }

    private void SetContentText()
    {
        ChatData chatData = m_datas.m_NPCChatData[m_nowIndex];
        string NPCName = LanguageManager.Instance.GetText(m_datas.m_NPCNamesId[chatData.m_NPCIndex]);

        if (chatData.m_NPCIndex >= m_datas.m_NPCSprites.Length)//如果对话人为主角
        {
            m_ChacaterNames[0].text = NPCName;
            m_ChacaterNames[1].text = string.Empty;

            for (int i = 0; i < m_ChacaterImages.Length; i++)
            {
                m_ChacaterImages[i].DOKill();
                m_ChacaterImages[i].DOFade(0, 0.5f);
                m_CharacterNameBgTrans[i].DOSizeDelta(new Vector2(m_ChacaterNames[i].preferredWidth, m_NameBgHeight), 0.25f);
            }
            m_characterIndex = 1;
        }
        else
        {
            //根据对话人顺序不同，设置显示的贴图和名字的左右顺序
            if (m_ChacaterNames[m_characterIndex].text.Equals(NPCName) == false)
            {
                // A speaker whose name differs from the current slot's name moves to the other
                // slot, so alternating speakers alternate sides. E.g. from slot 1 (empty), A goes
                // to slot 0 and stays there on the next line; B then goes to slot 1, and A returns
                // to slot 0.
                m_characterIndex = 1 - m_characterIndex;
            }
            m_ChacaterNames[m_characterIndex].text = NPCName;
            for (int i = 0; i < m_ChacaterImages.Length; i++)
            {
                m_ChacaterImages[i].DOKill();
            }
            m_CharacterNameBgTrans[m_characterIndex].DOKill();
            m_ChacaterImages[m_characterIndex].sprite = m_datas.m_NPCSprites[chatData.m_NPCIndex];
            m_ChacaterImages[m_characterIndex].DOColor(Color.white, 0.5f);//显示当前
            m_ChacaterImages[m_characterIndex].SetNativeSize();
            // The other slot is greyed only if it has already shown a portrait.
            if (m_ChacaterImages[1 - m_characterIndex].sprite != null)
            {
                m_ChacaterImages[1 - m_characterIndex].DOColor(Color.grey, 0.5f);//将上一人显示为灰色
            }
            // Adds 40 units of padding to the name's preferred width.
            float width = m_ChacaterNames[m_characterIndex].preferredWidth + 40;
            m_CharacterNameBgTrans[m_characterIndex].DOSizeDelta(new Vector2(width, m_CharacterNameBgTrans[m_characterIndex].sizeDelta.y), 0.25f);
        }
        m_ContentText.text = string.Empty;
        string text = LanguageManager.Instance.GetText(chatData.m_NPCTextId);
        // Typing time scales with length at 0.1 s per character, so a 30-character line takes 3 s;
        // OnComplete clears the typing flag.
        m_ContentText.DOText(text, m_PerWordTime * text.Length).OnComplete(() => { m_isTypeWord = false; });//显示文本
        m_isTypeWord = true;
        // The index now points to the next line, which Btn_ContentClick checks against the line
        // count.
        m_nowIndex++;
    }

    public override void Close()
    {
        for (int i = 0; i < m_ChacaterImages.Length; i++)
        {
            m_ChacaterImages[i].DOKill();
            m_CharacterNameBgTrans[i].DOKill();
            m_ChacaterImages[i].color = new Color(1, 1, 1, 0);
            m_ChacaterImages[i].sprite = null;
            m_CharacterNameBgTrans[i].sizeDelta = new Vector2(0, m_CharacterNameBgTrans[i].sizeDelta.y);
            m_ChacaterNames[i].text = string.Empty;
        }
        m_ContentText.text = string.Empty;
        m_datas = null;
        m_characterIndex = 1;
        m_nowIndex = 0;
        m_CursorTrans.DOPause();
        // The callback runs once and is dropped, so a later Close does not repeat it.
        if (m_FinishedCallBack != null)
        {
            m_FinishedCallBack();
            m_FinishedCallBack = null;
        }
        m_isBegin = false;
        base.Close();

    }

    #region Button Event
    public void Btn_ContentClick()
    {
        if (!m_isBegin)
            return;
        if (m_isTypeWord)
        {
            // DOComplete jumps the typing to its end, which fires its OnComplete and clears the
            // typing flag, so the next click advances.
            m_ContentText.DOComplete();
        }
        else
        {
            if (m_nowIndex >= m_datas.m_NPCChatData.Length)
            {
                WindowManager.Instance.CloseWindow(WindowName.Window_Chat);
                return;
            }
            SetContentText();
        }
    }
    #endregion
}
