/*
 * Workbench panel. Taking the red bottle hides it here and reveals the matching image in the
 * mission scene. The box button opens the ME5Box lock window, passing this panel so the lock can
 * show m_BoxOpenImage.
 */
using UnityEngine;

public class Panel5_WorkBench : PanelBase{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_RedBottleImage;
    public UnityEngine.UI.Image m_BoxOpenImage;
    public GameObject m_ME5BoxGo;

    //---------------------------------------private field

    //---------------------------------------public method
    public void Btn_RemoveRedBotttle() {
        m_RedBottleImage.HideImage(false);
        ((Mission5)m_Mission).m_RedBottleImage.Visiable();
    }

    public void Btn_OpenBox()
    {
        UIRoot.Instance.OpenMissionExtends<ME5Box>(m_ME5BoxGo, this);
    }
}
