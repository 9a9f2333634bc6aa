/*
 * Picking up the eraser hides it, turns off its trigger's raycasts so it cannot be taken again,
 * and adds an "Eraser" item.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Panel1_BlackBoard : PanelBase {
    public Image m_EraserImage;
    public Image m_EraserTrigger;
    public Sprite m_EraserSprite;

    public void Btn_GetEraser() {
        m_EraserImage.HideImage();
        m_EraserTrigger.raycastTarget = false;
        m_Mission.m_Bag.GetItem(new ItemInfo("Eraser",m_EraserSprite));
    }

}
