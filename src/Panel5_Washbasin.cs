/*
 * Washbasin where the glass piece is rinsed. With GlassPiece selected and present in the bag,
 * water and spray play, and the bag entry is renamed GlassPieceClear with a new icon;
 * Panel5_WorkBench2 then accepts it under that name. Disabling the panel hides both water effects
 * again.
 */
using UnityEngine;
using DG.Tweening;

public class Panel5_Washbasin : PanelBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_WaterImage;
    public UnityEngine.UI.Image m_WaterSprayImage;
    public Sprite m_GlassPieceSprite;

    //---------------------------------------private field

    //---------------------------------------public method
    void OnDisable()
    {
        m_WaterImage.InVisiable();
        m_WaterSprayImage.InVisiable();
    }

    public void Btn_WashGlassPiece()
    {
        BagItem bagItem;
        if (m_Mission.m_Bag.IsSelect("GlassPiece") && m_Mission.m_Bag.HasItem("GlassPiece",out bagItem))
        {
            m_WaterImage.ShowImage(false);
            m_WaterSprayImage.ShowImage();
            // Changing the existing entry keeps its bag slot instead of adding a new item.
            bagItem.m_Icon.sprite = m_GlassPieceSprite;
            bagItem.m_Info.m_ItemName = "GlassPieceClear";
        }
    }
}
