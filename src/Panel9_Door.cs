/*
 * Door panel for mission 9; m_Text shows the code typed into the door-lock sub-level that its
 * button opens.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 门
/// </summary>
public class Panel9_Door : PanelBase
{
    public Text m_Text;
    public GameObject m_MEDoorLockGo;

    public void Btn_OpenLock()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEDoorLockGo, this);
    }
}
