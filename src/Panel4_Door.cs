/*
 * Door close-up of the fourth mission: the selected Key2 is used and the inserted key animates in,
 * and only after that tween does the scene door count as open, so an earlier door click still
 * opens this panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Panel4_Door : PanelBase
{
    public Image m_InsertKeyImage;//Box打开后的打开门图片
    /// <summary>
    /// 打开门
    /// </summary>
    public void Btn_OpenDoor()
    {
        if (m_Mission.m_Bag.IsSelect("Key2"))
        {
            m_Mission.m_Bag.UseItem();
            m_InsertKeyImage.ShowImage().OnComplete(() =>
            {
                if (gameObject.activeInHierarchy)
                    UIRoot.Instance.Btn_ClosePanel();
                (m_Mission as Mission4).m_isOpen = true;//门的标志为已打开，点击门就换场景
                (m_Mission as Mission4).m_DoorImage.ShowImage();
            });
        }
    }
}
