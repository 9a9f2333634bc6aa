/*
 * Opens the gate overlay with the mission as init object, because ME10Gate casts it to Mission10.
 */
using UnityEngine;

public class Panel10_Room : PanelBase {
    public GameObject m_MEGateGo;

    public void Btn_OpenGate() {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEGateGo,m_Mission);
    }
}
