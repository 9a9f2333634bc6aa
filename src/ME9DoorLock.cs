/*
 * Password lock of the mission 9 door, opened from Panel9_Door: each digit goes through the PMBase
 * handling and the entry so far, m_myKey, is echoed on the panel's text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 门的密码
/// </summary>
public class ME9DoorLock : PMBase
{
    Panel9_Door m_panel;
    public override void Init(UnityEngine.Object o)
    {
        m_panel = (o as Panel9_Door);
    }

    protected override void Success()
    {
        // Success marks the door open on Mission9 so its door button goes to the next mission,
        // then closes this lock and the panel if they are still shown.
        Mission9 mission = (m_panel.m_Mission as Mission9);
        mission.m_IsOpenDoor = true;
        mission.m_DoorCloseImage.InVisiable();
        mission.m_DoorOpenImage.ShowImage();
        if (gameObject.activeInHierarchy)
        {
            UIRoot.Instance.CloseME();
        }
        if (m_panel.gameObject.activeInHierarchy)
        {
            UIRoot.Instance.ClosePanel();
        }
    }

    public override void Btn_SetNum(string digit)
    {
        base.Btn_SetNum(digit);
        m_panel.m_Text.text = m_myKey;
    }
}
