/*
 * Door close-up of the second mission: with the key selected, the key is used, the trigger stops
 * taking clicks, the inserted key animates in and the scene door is marked open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Panel2_Door : PanelBase
{
    public Image m_KeyImage;//显示出密钥的图片
    public Image m_KeyTrigger;//插入密钥的响应区域

    /// <summary>
    /// 插入密钥
    /// </summary>
    public void Btn_InsertKey()
    {
        if (m_Mission.m_Bag.IsSelect("Key"))
        {
            m_Mission.m_Bag.UseItem();
            m_KeyTrigger.raycastTarget = false;
            // The panel is closed after the tween only while this panel is still active in the
            // hierarchy.
            m_KeyImage.ShowImage().OnComplete(() => { if (gameObject.activeInHierarchy) UIRoot.Instance.ClosePanel(); });
            (m_Mission as Mission2).m_isOpenDoor = true;
            (m_Mission as Mission2).m_DoorImage.ShowImage();
        }
    }
}
