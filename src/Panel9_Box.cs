/*
 * Cupboard-box panel for mission 9; its button opens the box sub-level as ME9Box, which stores
 * this panel as m_panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 橱柜上的盒子
/// </summary>
public class Panel9_Box : PanelBase
{
    public Image m_BoxOpenImage;
    public GameObject m_MEBoxGo;

    /// <summary>
    /// 打开盒子
    /// </summary>
    public void Btn_OpenBox()
    {
        UIRoot.Instance.OpenMissionExtends<ME9Box>(m_MEBoxGo, this);
    }
}
