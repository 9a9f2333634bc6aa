/*
 * Lock of the mission 9 box: Init expects the ME9Box that opened it, and Success shows the open
 * box on the close-up, the panel and the mission scene, enables the coin click and closes itself
 * if shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 盒子的锁
/// </summary>
public class ME9BoxLock : SPMBase
{
    ME9Box m_MEBox;
    public override void Init(UnityEngine.Object o)
    {
        m_MEBox = (o as ME9Box);
    }

    protected override void Success()
    {
        m_MEBox.m_BoxOpenImage.ShowImage();
        m_MEBox.m_LockOpenImage.ShowImage(false);
        m_MEBox.m_panel.m_BoxOpenImage.ShowImage();
        m_MEBox.m_BoxCloseImage.HideImage();

        (m_MEBox.m_panel.m_Mission as Mission9).m_BoxOpenImage.Visiable();
        m_MEBox.m_CoinImage.raycastTarget = true;
        if (gameObject.activeInHierarchy)
        {
            UIRoot.Instance.CloseME();
        }
    }
}
