/*
 * Cupboard panel for mission 8; its button opens the score-box sub-level with this panel as the
 * argument.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 橱柜
/// </summary>
public class Panel8_CupBoard : PanelBase
{
    public Image m_BoxOpenImage;
    public GameObject m_MEScoreBoxGo;

    public void Btn_OpenScoreBox()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEScoreBoxGo, this);
    }
}
