/*
 * Door-unlock computer. Clicking the screen shows the lock. The unlock button works only after
 * Mission7.m_IsSetLine is set; it then sets m_IsUnLockDoor and refreshes any existing ME7Lock
 * window so the card reader activates. Once the door is unlocked, further clicks hide the lock
 * image.
 */
using UnityEngine;

public class Panel7_Computer7 : PanelBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_ScreenImage;
    public UnityEngine.UI.Image m_LockImage;
    public UnityEngine.UI.Image m_IconImage;

    //---------------------------------------private field
    private Mission7 m_mission;


    //---------------------------------------public method
    void Start()
    {
        // Cast once in Start; the as-cast gives null unless m_Mission is a Mission7.
        m_mission = m_Mission as Mission7;
    }

    public void Btn_ScreenClick() {
        m_LockImage.ShowImage(true);
        m_IconImage.ShowImage();
        m_ScreenImage.raycastTarget = false;
    }

    public void Btn_UnLockDoor() {
        if (m_mission.m_IsUnLockDoor)
        {
            m_LockImage.HideImage(false);
        }
        else
        {
            if (m_mission.m_IsSetLine)
            {
                m_IconImage.HideImage();
                m_mission.m_IsUnLockDoor = true;
                ME7Lock meLock;
                if (UIRoot.Instance.GetMissionExtends<ME7Lock>("ME7Lock",out meLock))
                {
                    meLock.SetOpen();
                }
            }
        }
    }
}
