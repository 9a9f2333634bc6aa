/*
 * Lower table close-up: revealing object 2 uncovers the box, which becomes clickable unless
 * already taken, and every reveal is mirrored in the scene's m_TableDownImages.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel2_TableDown : Panel2_TableBase
{
    public Image m_BoxImage;//盒子的图片
    public Sprite m_BoxSprite;//盒子的icon
    bool m_isGetBox;
    /// <summary>
    /// 获取盒子
    /// </summary>
    public void Btn_GetBox()
    {
        m_BoxImage.HideImage();
        m_isGetBox = true;
        m_Mission.m_Bag.GetItem(new ItemInfo("Box", m_BoxSprite, ItemType.MissionExtension));
    }

    public override void Btn_TableClick(int index)
    {
        base.Btn_TableClick(index);
        // m_isGetBox keeps the box from becoming clickable again once taken.
        if (index == 2 && !m_isGetBox)
        {
            m_BoxImage.raycastTarget = true;
        }
        (m_Mission as Mission2).m_TableDownImages[index].Visiable();
    }
}
