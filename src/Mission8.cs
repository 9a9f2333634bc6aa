/*
 * Mission 8 scene: the door button moves to the next mission once Panel8_Door has set
 * m_IsOpenDoor, and otherwise opens the door panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Mission8 : MissionBase
{
    public Image m_DoorOpenImage;
    public Panel8_Door m_DoorPanel;
    public bool m_IsOpenDoor = false;

    public void Btn_DoorClick()
    {
        if (m_IsOpenDoor)
        {
            GameManager.Instance.GoNext();
        }
        else
        {
            m_DoorPanel.Open();
        }
    }
}
