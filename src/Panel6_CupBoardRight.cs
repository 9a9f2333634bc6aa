/*
 * Right cupboard. It hands out the empty Beaker that starts the ME6Bottle chain and hides the
 * beaker's copy in the mission scene. Tip buttons show the tip sprite at the given index.
 */
using UnityEngine;

public class Panel6_CupBoardRight : PanelBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_BeakerImage;
    public Sprite m_BeakerSprite;
    public Sprite[] m_TipSprites;

    //---------------------------------------private field

    //---------------------------------------public method
    public void Btn_GetBeaker() {
        m_BeakerImage.HideImage(false);
        m_Mission.m_Bag.GetItem(new ItemInfo("Beaker", m_BeakerSprite, ItemType.Normal));
        ((Mission6)m_Mission).m_BeakerImage.InVisiable();
    }

    public void Btn_ShowTip(int index) {
        UIRoot.Instance.OpenMETips(m_TipSprites[index]);
    }
}
