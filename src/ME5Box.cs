/*
 * Lock window for the big safe on the workbench. On success it hides the closed image, makes the
 * paper clickable and shows the workbench's open-box image. Clicking the paper then adds a Tip
 * item with a large sprite to the mission bag.
 */
using UnityEngine;

/// <summary>
/// 打开大保险箱
/// </summary>
public class ME5Box : PMBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_CloseImage;
    public UnityEngine.UI.Image m_PaperImage;
    public UnityEngine.Sprite m_PaperSprite;
    public UnityEngine.Sprite m_PaperSpriteBig;

    //---------------------------------------private field
    private Panel5_WorkBench m_panel;

    //---------------------------------------public method
    public override void Init(Object o)
    {
        // Panel5_WorkBench.Btn_OpenBox passes itself here. The as-cast gives null for any other
        // object.
        m_panel = o as Panel5_WorkBench;
    }

    protected override void Success()
    {
        base.Success();
        m_CloseImage.HideImage();
        m_PaperImage.raycastTarget = true;
        m_panel.m_BoxOpenImage.ShowImage();

    }

    public void Btn_GetPaper()
    {
        m_PaperImage.HideImage(false);
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Paper", m_PaperSprite, ItemType.Tip, m_PaperSpriteBig));

    }
}
