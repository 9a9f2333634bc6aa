/*
 * Two-field lock for the gate. Btn_Open checks the first field case-insensitively and the second
 * exactly against fixed strings. On success it disables both fields and the opener, swaps the
 * mission's door images, enables its door trigger and closes the top overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME10Gate : MissionExtendsBase {
    public Image m_OpenTrigger;
    public InputField m_FirsetInput;
    public InputField m_SecendInput;
    public Text[] m_Texts;

    Mission10 m_mission;

    public override void Init(UnityEngine.Object o) {
        m_mission = o as Mission10;
    }

    /// <summary>
    /// Called on edit to clear the red error mark on the label at index (0 for the first field, 1
    /// for the second).
    /// </summary>
    public void ValueChanged(int index) {
        m_Texts[index].color = Color.black;
    }

    /// <summary>
    /// Only the first mismatch is marked, because the second field is checked only after the first
    /// passes.
    /// </summary>
    public void Btn_Open() {
        if(m_FirsetInput.text.ToLower().Equals("oxford")) {
            if (m_SecendInput.text.Equals("3707")) {
                m_OpenTrigger.raycastTarget = false;
                m_FirsetInput.interactable = m_SecendInput.interactable = false;
                m_mission.m_CloseDoorImage.InVisiable();
                m_mission.m_OpenDoorImage.Visiable();
                m_mission.m_DoorTrigger.raycastTarget = true;
                UIRoot.Instance.CloseME();
            } else { m_Texts[1].color = Color.red; }
        } else { m_Texts[0].color = Color.red; }
    }
}
