/*
 * Taking the tip hides its image and adds a "Tip" item that carries both a small and a large
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel1_Platform : PanelBase {
     public Image m_TipImage;
    public Sprite m_TipSprite;
    public Sprite m_TipSpriteBig;

    public void Btn_GetTip() {
        m_TipImage.HideImage(false);
        m_Mission.m_Bag.GetItem(new ItemInfo("Tip",m_TipSprite,ItemType.Tip,m_TipSpriteBig));
    }
}
