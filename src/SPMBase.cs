/*
 * Drives a rolling combination lock: each click advances one wheel's digit, scrolls that wheel's
 * content to the new digit, and joins all digits into a string that is compared with the correct
 * key. On a match the triggers stop receiving clicks. Success runs when the scroll tween ends, and
 * it is empty here so subclasses can fill it in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SPMBase : MissionExtendsBase
{
    public Image[] m_ItemTriggers;          //点击的相关的image
    public RectTransform[] m_ContentTrans;  //每一项数字的父类
    public string m_CorrectKey;             //正确密码
    public int m_NumCount;                  //每项的个数
    public int[] m_myKey;                   //与m_ItemTriggers对应的数字
    public float m_ItemSpace;               //数字的中间间隔
    
    protected virtual void Success()
    {

    }

    /// <summary>
    /// * 按钮 切换到下一个数字并滚动    需自定义Success方法
    /// </summary>
    /// <param name="index">按钮列表</param>
    public void Btn_ItemClick(int index)
    {
        //结束当前动画，切换到下一个数字并滚动到对应位置
        m_myKey[index] = ++m_myKey[index] % m_NumCount;
        // Digits wrap through m_NumCount values, so with 10 a digit of 9 becomes 0. Finishing the
        // running tween first lets rapid clicks start from the settled position.
        m_ContentTrans[index].DOComplete();
        // The target Y is m_ItemSpace*(m_NumCount−2*digit); a spacing of 30, a count of 10 and
        // digit 3 give 120.
        var tween = m_ContentTrans[index].DOAnchorPosY(m_ItemSpace * (m_NumCount - m_myKey[index] * 2), 0.1f);
        //验证逻辑
        string key = string.Empty;
        for (int i = 0; i < m_myKey.Length; i++)
        {
            key += m_myKey[i].ToString();
        }
        if (key.Equals(m_CorrectKey))
        {
            for (int i = 0; i < m_ItemTriggers.Length; i++)
            {
                m_ItemTriggers[i].raycastTarget = false;
            }
            tween.OnComplete(Success);
        }
    }
}
