/*
 * Password box on the table panel. On success it swaps the closed art for the open art, makes the
 * iron clickable and shows the open-box image in the mission scene. Clicking the iron then adds an
 * Fe item to the bag, which Panel6_LeftTable uses.
 */
using UnityEngine;

public class ME6BoxPW : SPMBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_FeImage;
    public UnityEngine.UI.Image m_OpenImage;
    public UnityEngine.UI.Image m_CloseImage;
    public Sprite m_FeSprite;

    //---------------------------------------private field
    Panel6_Table m_panel;

    //---------------------------------------public method
    public override void Init(Object o)
    {
        // Panel6_Table.Btn_OpenBox passes itself as the init object.
        m_panel =o as Panel6_Table;
    }

    protected override void Success()
    {
        m_CloseImage.HideImage();
        m_OpenImage.ShowImage();
        m_FeImage.raycastTarget = true;
        ((Mission6)m_panel.m_Mission).m_BoxOpenImage.Visiable();
    }

    public void Btn_GetFe()
    {
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Fe", m_FeSprite,ItemType.Normal));
        m_FeImage.HideImage(false);
    }
}
