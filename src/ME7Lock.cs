/*
 * Card reader for the mission 7 door. It becomes active only once Mission7.m_IsUnLockDoor is set.
 * SetOpen runs on Init, and Panel7_Computer7 calls it again if this window already exists when the
 * door is unlocked. Flashing a selected Card plays the password-right effect, then closes the
 * window if it is still showing and enables the door in the mission scene.
 */
using DG.Tweening;
using UnityEngine;

public class ME7Lock : MissionExtendsBase {
    //---------------------------------------public field
    public UnityEngine.UI.Text m_TitleText;
    public UnityEngine.UI.Image m_LockImage;
    public UnityEngine.UI.Image m_Trigger;

    private Mission7 m_mission;
    //---------------------------------------public method
    public override void Init(Object o)
    {
        m_mission = o as Mission7;
        SetOpen();
    }

    public void SetOpen()
    {
        if (m_mission.m_IsUnLockDoor)
        {
            m_LockImage.InVisiable();
            m_TitleText.text = "Active";
            m_Trigger.raycastTarget = true;
        }
    }

    public void Btn_FlashCard()
    {
        if (m_mission.m_Bag.IsSelect("Card"))
        {
            m_mission.m_Bag.UseItem(true);
            m_TitleText.PasswordRight().OnComplete(
                delegate
                {
                    // The tween can finish after the window was closed, so CloseME is only called
                    // while this object is active.
                    if (gameObject.activeInHierarchy)
                    {
                        UIRoot.Instance.CloseME();
                    }


                    m_mission.m_DoorTrigger.raycastTarget = true;
                    m_mission.m_DoorImage.ShowImage();
                }
                );

        }
    }



}
