/*
 * Door close-up of the third mission: fitting the selected handle uses it and animates it in, then
 * shows the open door in the scene and closes the panel if it is still active.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Panel3_Door : PanelBase
{
    public Image m_HandleImage;//把手图片
    /// <summary>
    /// 设置把手
    /// </summary>
    public void Btn_SetHandle()
    {
        if (m_Mission.m_Bag.IsSelect("Handle"))
        {
            m_Mission.m_Bag.UseItem();
            Mission3 mission = m_Mission as Mission3;
            // The flag is set before the tween ends, so a door click during the animation already
            // advances the scene.
            mission.m_IsSetHandle = true;
            m_HandleImage.ShowImage().OnComplete(() =>
            {
                mission.m_DoorOpenImage.ShowImage();
                if (gameObject.activeInHierarchy) UIRoot.Instance.Btn_ClosePanel();
            });
        }
    }
}
