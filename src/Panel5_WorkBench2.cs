/*
 * Microscope bench. The first click with GlassPieceClear selected places the slide, and every
 * later click opens the microscope panel. Taking the papers adds them to the bag and reveals the
 * mask image in the mission scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Panel5_WorkBench2 : PanelBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_GlassClearImage;
    public UnityEngine.UI.Image m_PaperMaskImage;
    public Sprite m_PaperSprites;
    public Panel5_MicrowScope m_PanelMicrowScope;

    //---------------------------------------private field
    private bool m_IsSetGlassPiece;

    //---------------------------------------public method
    public void Btn_MicrowScopeClick() {
        if (m_IsSetGlassPiece)
        {
            m_PanelMicrowScope.Open();
        }
        else if (m_Mission.m_Bag.IsSelect("GlassPieceClear"))
        {
            m_Mission.m_Bag.UseItem(true);
            m_GlassClearImage.ShowImage();
            m_IsSetGlassPiece = true;
        }
    }

    public void Btn_GetPaper()
    {
        // The Papers item uses the MissionExtension type, unlike the Tip paper from ME5Box.
        m_PaperMaskImage.ShowImage(false);
        // Stored as a MissionExtension item, unlike the Tip paper from the box lock (ME5Box).
        m_Mission.m_Bag.GetItem(new ItemInfo("Papers", m_PaperSprites, ItemType.MissionExtension, null));
        ((Mission5)m_Mission).m_PaperMaskImage.Visiable();

    }
}
