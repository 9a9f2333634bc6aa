/*
 * Score-board panel with four digits cycled by buttons: the title shows them as two pairs, and
 * reaching 1209 disables every button, hides the mask and makes the key clickable.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分数板
/// </summary>
public class Panel8_ScoreBoard : PanelBase
{
    public Image[] m_Triggers;
    public Image m_ScoreBoardMaskImage;
    public Image m_KeyImage;
    public Sprite m_KeySprite;
    public Text m_TitleText;


    int[] m_mykeys = new int[4];

    public void Btn_ItemClick(int index)
    {
        // index picks one of the four digits; adding one to 9 wraps to 0, so pressing index 0 once
        // from 0 gives 1.
        m_mykeys[index]++;
        m_mykeys[index] %= 10;
        m_TitleText.text = m_mykeys[0].ToString() + m_mykeys[1] + "   " + m_mykeys[2] + m_mykeys[3];
        string key = m_mykeys[0].ToString() + m_mykeys[1] + m_mykeys[2] + m_mykeys[3];
        // Checked after every press, so the board unlocks as soon as the digits read 1, 2, 0, 9.
        if(key.Equals("1209"))
        {
            for(int i=0;i<m_Triggers.Length;i++)
            {
                m_Triggers[i].raycastTarget = false;
            }
            m_ScoreBoardMaskImage.HideImage();
            m_KeyImage.raycastTarget = true;
        }
    }

    public void Btn_GetKey()
    {
        // The key is hidden and added to the bag as "ScoreKey".
        m_KeyImage.HideImage(false);
        m_Mission.m_Bag.GetItem(new ItemInfo("ScoreKey", m_KeySprite));
    }
}
