/*
 * Mission 7 room. It holds the computer screen images, the door and the card-reader prefab. It
 * also holds two flags set by panels: Panel7_Computer7 needs m_IsSetLine before it sets
 * m_IsUnLockDoor, which ME7Lock checks before it activates.
 */
using UnityEngine;

public class Mission7 : MissionBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image[] m_ComputerScreenImages;
    public UnityEngine.UI.Image[] m_ComputerScreenBigImages;
    public UnityEngine.UI.Image m_DoorTrigger;
    public UnityEngine.UI.Image m_DoorImage;
    public GameObject m_MECardGo;

    //---------------------------------------private field
    [HideInInspector]
    public bool m_IsSetLine;
    [HideInInspector]
    public bool m_IsUnLockDoor;

    //---------------------------------------public method
    public void OpenComputer() {
        for (int i = 0; i < m_ComputerScreenImages.Length; i++)
        {
            m_ComputerScreenImages[i].ShowImage();
        }

        for (int i = 0; i < m_ComputerScreenBigImages.Length; i++)
        {
            // Large screen images are shown with the true argument, small ones with the default.
            m_ComputerScreenBigImages[i].ShowImage(true);
        }
    }

    public void Btn_DoorClick() {
        // Clicking the door hands control to GameManager.GoNext; the door trigger is enabled only
        // by ME7Lock.
        GameManager.Instance.GoNext(); 
    }

    public void Btn_OpenCard() {
         // Opens the card reader with this mission as its init object, which ME7Lock.Init casts
         // back to Mission7.
         UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MECardGo,this);
    }
}
