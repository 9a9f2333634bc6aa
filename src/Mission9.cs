/*
 * Mission 9 scene holding the images and texts its panels and sub-levels toggle: the door goes to
 * the next mission once ME9DoorLock sets m_IsOpenDoor, else opens the door panel, and the
 * flash-card sub-level is opened with this mission as its argument, a case ME9FlashCard.Init
 * handles.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission9 : MissionBase
{
    public Image m_CardImage;
    public Image m_BoxOpenImage;
    public Image m_DoorCloseImage;
    public Image m_DoorOpenImage;
    public Text m_TipText;
    public Text m_VendingMatchineText;
    public Panel9_Door m_DoorPanel;
    public Panel9_BarTable m_BarTablePanel;
    public GameObject m_MEFlashCardGo;
    [HideInInspector]
    public bool m_IsOpenDoor;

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

    public void Btn_OpenFlashCard()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEFlashCardGo, this);
    }
}
