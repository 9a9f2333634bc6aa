/*
 * Door scene for the gate puzzle: clicking the enabled door plays the second chat entry and
 * advances the game when the chat closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission10 : MissionBase {
    public Image m_CloseDoorImage;
    public Image m_OpenDoorImage;
    public Image m_DoorTrigger;

    public void Btn_DoorClick() {
        m_Chat.OpenWindow(m_ChatDatas[1], () => {
            GameManager.Instance.GoNext();
        });
        
    }
}
