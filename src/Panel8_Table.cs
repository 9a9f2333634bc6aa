/*
 * Table panel for mission 8; its button opens the table-box sub-level, passing this panel so it
 * can show m_BoxOpenImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel8_Table : PanelBase
{
    public Image m_BoxOpenImage;
    public GameObject m_METableBoxGo;

    public void Btn_OpenTableBox()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_METableBoxGo, this);
    }
}
