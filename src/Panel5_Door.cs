/*
 * Door panel. A selected Key is consumed, the keyhole trigger is turned off and the insert
 * animation plays; the closed door hides when that animation ends. The mission scene's door image
 * shows at once. Clicking the open door advances through GameManager.
 */
using UnityEngine;
using DG.Tweening;

public class Panel5_Door : PanelBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_InsertKeyImage;
    public UnityEngine.UI.Image m_KeyTrigger;
    public UnityEngine.UI.Image m_DoorImage;

    //---------------------------------------private field

    //---------------------------------------public method
    public void Btn_InsertKey()
    {
        if (m_Mission.m_Bag.IsSelect("Key"))
        {
            m_Mission.m_Bag.UseItem(true);      
            // Disabled so the keyhole cannot be used again after the key is consumed.
            m_KeyTrigger.raycastTarget = false;
            //钥匙插入门
            m_InsertKeyImage.ShowImage().OnComplete(
                delegate { m_DoorImage.HideImage(true);  }
                );
            ((Mission5)m_Mission).m_DoorImage.Visiable();
        }
    }

    public void Btn_OpenDoor()
    {
        GameManager.Instance.GoNext();

    }
}
