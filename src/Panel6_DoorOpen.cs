/*
 * Mission 6 door. A selected Key is consumed, the keyhole trigger is turned off and the insert
 * animation plays. When the animation ends, the key art hides, the closed door slides to x -248
 * over one second, and the door becomes clickable to advance. The scene's open-door image shows
 * immediately.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Panel6_DoorOpen : PanelBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_InsertKeyImage;
    public UnityEngine.UI.Image m_Trigger;
    public UnityEngine.UI.Image m_DoorTrigger;

    public RectTransform m_DoorCloseTrans;

    //---------------------------------------private field

    //---------------------------------------public method
    public void Btn_InsertKey()
    {

        if (m_Mission.m_Bag.IsSelect("Key"))
        {
            m_Mission.m_Bag.UseItem(true);
            m_Trigger.raycastTarget = false;
            //钥匙插入门
            m_InsertKeyImage.ShowImage().OnComplete(
                delegate { m_InsertKeyImage.InVisiable();  m_DoorCloseTrans.DOAnchorPosX(-248,1);m_DoorTrigger.raycastTarget = true; }
                );
            ((Mission6)m_Mission).m_DoorOpenImage.Visiable();
        }
    }

    public void Btn_DoorClick() {
        GameManager.Instance.GoNext();
    }
}
