/*
 * Mission 6 table. The book and the rag become bag items with large sprites (Tip and Combi types)
 * and hide their copies in the mission scene. The box button opens the lock window given by
 * m_MEBoxGo, passing this panel. This panel also owns the tweezers image that Panel6_LeftTable
 * hides.
 */
using UnityEngine;

public class Panel6_Table : PanelBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_BookImage;
    public UnityEngine.UI.Image m_BoxOpenImage;
    public UnityEngine.UI.Image m_TweezersImage;
    public UnityEngine.UI.Image m_RagImage;
    public Sprite m_RagSprite;
    public Sprite m_RagBigSprite;
    public Sprite m_BookSprite;
    public Sprite m_BookSpriteBig;
    public GameObject m_MEBoxGo;
    //---------------------------------------public method
    public void Btn_GetBook() {
        m_Mission.m_Bag.GetItem(new ItemInfo ("Book",m_BookSprite,ItemType.Tip,m_BookSpriteBig));
        m_BookImage.HideImage(false);
        ((Mission6)m_Mission).m_BookImage.InVisiable();
    }

    public void Btn_OpenBox()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEBoxGo, this);
    }

    public void Btn_GetRag()
    {
        m_RagImage.HideImage(false);
        m_Mission.m_Bag.GetItem(new ItemInfo("Rag", m_RagSprite, ItemType.Combi, m_RagBigSprite));
        ((Mission6)m_Mission).m_RagImage.InVisiable();
    }
}
