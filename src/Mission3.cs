/*
 * Scene controller for the third mission, holding images its panels reveal; door clicks open the
 * door panel until Panel3_Door sets m_IsSetHandle, then they advance to the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission3 : MissionBase
{
    public Image m_DrumBrokenImage;
    public Image m_HandleImage;
    public Image m_SpectrumImage;
    public Image m_LockersOpenImage;
    public Image m_PianoOpenImage;

    public Image m_DoorOpenImage;
    [HideInInspector]
    public bool m_IsSetHandle;//是否把把手换上，标志点击门换场景

    public Panel3_Door m_PanelDoors;

    public void Btn_DoorClick()
    {
        if (m_IsSetHandle)
            GameManager.Instance.GoNext();
        else
            m_PanelDoors.Open();
    }
}
