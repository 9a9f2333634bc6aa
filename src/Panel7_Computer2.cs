/*
 * Computer that holds the line items. Open(isNormal) sets whether the lines image is visible and
 * clickable, but only until the lines are taken. Btn_GetLines adds one bag item per icon under
 * fixed names, then stops the image from reappearing.
 */
using UnityEngine;

public class Panel7_Computer2 : PanelBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_LineImage;
    public Sprite[] m_LineIcons;

    //---------------------------------------private field
    private bool m_isGetLines;
    /// <summary>
    /// Paired by index with m_LineIcons, so there must be at least as many names as icons.
    /// </summary>
    private string[] m_linenames = { "H5", "H7", "H4", "H6", "H3" };

    //---------------------------------------public method

    public void Open(bool isNormal)
    {
        if (!m_isGetLines)
        {
            if (isNormal)
            {
                m_LineImage.InVisiable();
                m_LineImage.raycastTarget = false;
            }
            else
            {
                m_LineImage.Visiable();
                m_LineImage.raycastTarget = true;
            }
        }
        Open();
    }

    public void Btn_GetLines() {
        m_LineImage.HideImage(false);
        for (int i = 0; i < m_LineIcons.Length; i++)
        {
            m_Mission.m_Bag.GetItem(new ItemInfo(m_linenames[i], m_LineIcons[i], ItemType.Normal));
        }
        m_isGetLines = true;
    }
}
