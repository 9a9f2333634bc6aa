/*
 * Box extension of the fourth mission. With the key selected, opening the box swaps the closed
 * picture for the open one and shows the lock and the magnifier. It also marks the box open on the
 * panel and in the Mission4 scene. The magnifier can then be taken into the bag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME4Box : MissionExtendsBase
{
    public Image m_CloseImage;//没有打开前的图片
    public Image m_OpenImage;//打开后的图片
    public Image m_LockImage;//锁图片
    public Image m_MagnifierImage;//放大镜的图片
    public Sprite m_MagnifierSprite;//放大镜的图片

    Panel4_Box m_panel;
    public override void Init(Object o)
    {
        m_panel = o as Panel4_Box;
    }
    /// <summary>
    /// 打开箱子
    /// </summary>
    public void Btn_OpenBox()
    {
        if (m_panel.m_Mission.m_Bag.IsSelect("Key"))
        {
            m_panel.m_Mission.m_Bag.UseItem();
            m_panel.m_BoxOpenImage.ShowImage();
            m_CloseImage.HideImage();
            m_LockImage.ShowImage();
            m_OpenImage.ShowImage();
            m_MagnifierImage.ShowImage(true);
            (m_panel.m_Mission as Mission4).m_BoxOpenImage.Visiable();
        }
    }
    /// <summary>
    /// 获取放大镜
    /// </summary>
    public void Btn_GetMagnifier()
    {
        m_MagnifierImage.HideImage();
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Magnifier", m_MagnifierSprite, ItemType.Normal));
    }
}
