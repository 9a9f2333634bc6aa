/*
 * Clicking the garbage adds a "Garbage" tip item with small and large sprites to the bag and hides
 * the scene image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel10_Garbage : PanelBase {
    public Image m_GarbageImage;
    public Sprite m_GarbageSprite;
    public Sprite m_GarbageSpriteBig;

    public void Btn_GetGarbage() {
        m_Mission.m_Bag.GetItem(new ItemInfo("Garbage",m_GarbageSprite,ItemType.Tip,m_GarbageSpriteBig));
        m_GarbageImage.HideImage(false);
    }
}
