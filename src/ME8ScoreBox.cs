/*
 * Key-and-paper box on the Panel8_CupBoard panel, which Init must receive before either button is
 * used. Inserting the selected ScoreKey uses it, shows the open box and the key, and when the key
 * fade ends makes the paper clickable. Taking the paper adds it to the bag as a tip item.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ME8ScoreBox : MissionExtendsBase
{
    public Image m_InsertKeyImage;
    public Image m_PaperImage;
    public Image m_CloseImage;

    public Sprite m_PaperSprite;
    public Sprite m_PaperSpriteBig;

    Panel8_CupBoard m_panel;
    public override void Init(UnityEngine.Object o)
    {
        m_panel = o as Panel8_CupBoard;
    }


    public void Btn_InsertKey()
    {
        // Nothing happens unless the selected bag item is the ScoreKey.
        if (m_panel.m_Mission.m_Bag.IsSelect("ScoreKey"))
        {
            m_panel.m_Mission.m_Bag.UseItem();
            m_panel.m_BoxOpenImage.ShowImage();
            m_InsertKeyImage.ShowImage().OnComplete(() =>
            {
                m_CloseImage.HideImage(false);
                m_InsertKeyImage.HideImage();
                // The paper takes clicks only after the key animation, so Btn_GetPaper cannot run
                // earlier.
                m_PaperImage.raycastTarget = true;
            });
        }
    }

    public void Btn_GetPaper()
    {
        m_PaperImage.HideImage(false);
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Paper", m_PaperSprite, ItemType.Tip,m_PaperSpriteBig));
    }
}
