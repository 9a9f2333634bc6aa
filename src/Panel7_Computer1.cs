/*
 * First computer. Clicking the screen shows a prompt that turns on every screen through
 * Mission7.OpenComputer. The card slot takes two clicks. First, a selected LockCard is consumed,
 * its sprite is kept and the unlock prompt is shown. After that prompt is dismissed, clicking
 * again returns the card to the bag as Card, which ME7Lock accepts.
 */
using UnityEngine;

public class Panel7_Computer1 : PanelBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_ComputersOpenTip;
    public UnityEngine.UI.Image m_ScreenTrigger;
    public UnityEngine.UI.Image m_CardImage;
    public UnityEngine.UI.Image m_UnLockCardImage;
    public UnityEngine.UI.Image m_CardTrigger;

    //---------------------------------------private field
    Sprite m_CardSprite;
    /// <summary>
    /// Set only by dismissing the unlock prompt; the card can be taken back only after that.
    /// </summary>
    bool m_isUnlock;

    //---------------------------------------public method
    public void Btn_ScreenClick() {
        m_ComputersOpenTip.ShowImage();
        m_ScreenTrigger.raycastTarget = false;
        m_ComputersOpenTip.raycastTarget = true;
    }

    public void Btn_OpenAllComputer() {
        m_ComputersOpenTip.HideImage();
        ((Mission7)m_Mission).OpenComputer();
        m_ComputersOpenTip.raycastTarget = false;

    }

    public void Btn_UnLockCard() {
        m_UnLockCardImage.HideImage(false);
        m_UnLockCardImage.raycastTarget = false;
        m_isUnlock = true;
    }

    public void Btn_SetCard() {
        //设置卡
        if (m_CardSprite == null)
        {
            if (m_Mission.m_Bag.IsSelect("LockCard"))
            {
                m_CardImage.ShowImage();
                // Read before UseItem consumes the card, so the same sprite can be reused for the
                // Card item given back.
                m_CardSprite = m_Mission.m_Bag.m_SelectedItem.m_Info.m_Sprite;
                m_Mission.m_Bag.UseItem(true);
                m_UnLockCardImage.ShowImage(true);
            }
        }
        //拿走卡
        else 
        if(m_isUnlock)
        {
            m_Mission.m_Bag.GetItem(new ItemInfo("Card",m_CardSprite,ItemType.Normal));
            m_CardImage.HideImage();
            m_CardTrigger.raycastTarget = false;
        }
    }

}
