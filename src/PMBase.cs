/*
 * Builds a typed password from button presses, shows it in the content text and compares it,
 * ignoring case, with the correct key. Button handlers append, delete or clear characters. A match
 * stops the triggers from taking clicks and, when auto success is on, runs Success once the
 * PasswordRight tween completes. Btn_Right runs the same check on demand. Success hides every
 * trigger image, its child text and the content text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class PMBase : MissionExtendsBase
{
    public Image[] m_ClickTriggers;         //点击的img
    public Text m_ContentText;              //显示的内容的文本
    public string m_CorrectKeys;            //正确密码
    public bool m_IsAutoSuccess;            //是否在密码正确时自动调用成功
    protected string m_myKey = string.Empty;//储存自己的密码
    
    //通关
    protected virtual void Success()
    {
        for (int i = 0; i < m_ClickTriggers.Length; i++)
        {
            m_ClickTriggers[i].HideImage();
            m_ClickTriggers[i].GetComponentInChildren<Text>().HideText();
        }
        m_ContentText.HideText();
    }
    
    /// <summary> 按下相应数字 </summary>
    public virtual void Btn_SetNum(string digit)
    {
        m_myKey += digit;
        m_ContentText.text = m_myKey;
        // The check runs after every character, so a match fires as soon as the last correct
        // character is typed; "AbC" matches "abc".
        if (m_myKey.ToLower().Equals(m_CorrectKeys.ToLower()))
        {
            for (int i = 0; i < m_ClickTriggers.Length; i++)
            {
                m_ClickTriggers[i].raycastTarget = false;
            }
            if (m_IsAutoSuccess)
            {
                m_ContentText.PasswordRight().OnComplete(Success);
            }
        }
    }
    
    /// <summary> 退格 </summary>
    public void Btn_Back()
    {
        if (m_myKey.Length >= 1)
        {
            m_myKey = m_myKey.Remove(m_myKey.Length - 1);
            m_ContentText.text = m_myKey;
        }
    }
    
    /// <summary> 清空 </summary>
    public void Btn_Clear()
    {
        m_ContentText.text = m_myKey = string.Empty;
    }
    
    /// <summary>
    /// 外界点击验证按钮
    /// </summary>
    public void Btn_Right()
    {
        if (m_myKey.ToLower().Equals(m_CorrectKeys.ToLower()))
        {
            m_ContentText.PasswordRight().OnComplete(Success);
        }
    }

}
