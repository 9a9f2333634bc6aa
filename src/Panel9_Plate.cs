/*
 * Plate panel for mission 9: taking the card adds a "Card" item to the bag and hides the card both
 * here and in the mission scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 盘子（用来拿到六字箴言）
/// </summary>
public class Panel9_Plate : PanelBase
{
    public Image m_CardImage;
    public Sprite m_CardSprite;

    public void Btn_GetCard()
    {
        m_Mission.m_Bag.GetItem(new ItemInfo("Card", m_CardSprite));
        m_CardImage.HideImage(false);
        (m_Mission as Mission9).m_CardImage.InVisiable();
    }
}
