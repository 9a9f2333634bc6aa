/*
 * Table close-up of the fourth mission: pens are taken one per click in array order, and after the
 * third the trigger stops taking clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel4_Table : PanelBase
{
    public Image[] m_PenImages;//画笔的图片
    public Image m_Trigger;//获取画笔的响应区域图片
    public Sprite[] m_PenSprites;//画笔的icon
    int m_nowIndex;
    /// <summary>
    /// 获取画笔
    /// </summary>
    public void Btn_GetPen()
    {
        m_PenImages[m_nowIndex].HideImage();
        (m_Mission as Mission4).m_PenImages[m_nowIndex].InVisiable();
        // The item is named after the image's GameObject, the name ME4Paint later looks up by pen
        // type.
        m_Mission.m_Bag.GetItem(new ItemInfo(m_PenImages[m_nowIndex].name, m_PenSprites[m_nowIndex], ItemType.Normal));
        m_nowIndex++;
        if (m_nowIndex >= 3)
        {
            m_Trigger.raycastTarget = false;
        }
    }
}
