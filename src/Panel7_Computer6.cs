/*
 * Computer that holds the LockCard. Until the card is taken, Open(isNormal) hides it when isNormal
 * is true and shows it clickable when false. After that, the image stays as HideImage left it. The
 * card is then inserted into Panel7_Computer1's slot.
 */
using UnityEngine;

public class Panel7_Computer6 : PanelBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_CardImage;
    public Sprite m_CardSprite;

    //---------------------------------------private field
    private bool m_isGetCard;

    //---------------------------------------public method

    public void Open(bool isNormal)
    {
        if (!m_isGetCard)
        {
            if (isNormal)
            {
                m_CardImage.InVisiable();
                m_CardImage.raycastTarget = false;
            }
            else
            {
                m_CardImage.Visiable();
                m_CardImage.raycastTarget = true;
            }
        }
        Open();
    }

    public void Btn_GetCard()
    {
        m_Mission.m_Bag.GetItem(new ItemInfo("LockCard", m_CardSprite, ItemType.Normal));
        m_CardImage.HideImage(false);
        m_isGetCard = true;
    }
}
