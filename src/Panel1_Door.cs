/*
 * Clicking the door advances the game. The code overlay is opened with this panel as init object,
 * which ME1Door casts to Panel1_Door.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel1_Door : PanelBase {
    public Image m_DoorImage;
    public GameObject m_MEDoorGo;

    public void Btn_DoorClick() {
        GameManager.Instance.GoNext();
    }
    public void Btn_OpenMEDoor() {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEDoorGo,this);
    }
}
