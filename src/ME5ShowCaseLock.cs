/*
 * Showcase lock window. On success it opens the Panel5_ShowCase it was given: the key becomes
 * clickable, the open trigger is turned off so the lock cannot be reopened, and the extension
 * window closes.
 */
using UnityEngine;

public class ME5ShowCaseLock : PMBase
{
    //---------------------------------------public field

    //---------------------------------------private field
    private Panel5_ShowCase m_panel;

    //---------------------------------------public method
    public override void Init(Object o)
    {
        m_panel = o as Panel5_ShowCase;
    }

    protected override void Success()
    {
        m_panel.m_CloseImage.HideImage();
        m_panel.m_KeyTrigger.raycastTarget = true;
        m_panel.m_OpenTrigger.raycastTarget = false;
        UIRoot.Instance.Btn_MissionExtendsClose();


    }
}
