/*
 * Door panel for mission 8: if the selected bag item is "DoorKey" it is used, the trigger is
 * disabled and Mission8 is marked open so its door button moves on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 门
/// </summary>
public class Panel8_Door : PanelBase
{
    public Image m_KeyTrigger;
    public Image m_InsertKeyImage;
    
    public void Btn_SetKey()
    {
        if (m_Mission.m_Bag.IsSelect("DoorKey"))
        {
            m_Mission.m_Bag.UseItem();
            m_KeyTrigger.raycastTarget = false;
            Mission8 mission = m_Mission as Mission8;
            mission.m_DoorOpenImage.ShowImage();
            mission.m_IsOpenDoor = true;
            // The panel closes only when the key-insert tween finishes, and is skipped if the
            // panel is no longer shown by then.
            m_InsertKeyImage.ShowImage().OnComplete(() =>
            {
                if (gameObject.activeInHierarchy)
                {
                    UIRoot.Instance.ClosePanel();
                }
            });
        }
    }
}
