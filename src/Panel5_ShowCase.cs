/*
 * Showcase panel. The glass piece can be taken at any time. The key becomes clickable only after
 * ME5ShowCaseLock succeeds and switches the triggers. Opening the case shows the lock window with
 * this panel as its init object, which the lock casts back to Panel5_ShowCase.
 */
using UnityEngine;

public class Panel5_ShowCase : PanelBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_CloseImage;
    public UnityEngine.UI.Image m_KeyImage;
    public UnityEngine.UI.Image m_KeyTrigger;
    public UnityEngine.UI.Image m_OpenTrigger;
    public UnityEngine.UI.Image m_GlassImage;
    public Sprite m_KeySprite;
    public Sprite m_GlassSprite;
    public GameObject m_MEShowCaseLockGo;

    //---------------------------------------private field

    //---------------------------------------public method
    public void Btn_GetGlassPiece() {
        m_Mission.m_Bag.GetItem(new ItemInfo("GlassPiece", m_GlassSprite, ItemType.Normal, null));
        m_GlassImage.HideImage(false);
    }

    public void Btn_OpenShowCase() {
       UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEShowCaseLockGo,this);
    }

    public void Btn_Getkey() {
        // Turned off before handing out the key, so a second click cannot add another Key.
        m_KeyTrigger.raycastTarget = false;
        m_Mission.m_Bag.GetItem(new ItemInfo("Key", m_KeySprite, ItemType.Normal, null));
        m_KeyImage.HideImage();

    }
}
