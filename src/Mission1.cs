/*
 * First mission scene holding the box and door images that overlays toggle. Opening it resets the
 * eraser's texture after the base setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission1 : MissionBase {

    public Image m_BoxCloseImage;
    public Image m_BoxOpenImage;
    public Image m_DoorImage;

    public BlackBoardEraser m_Eraser;

    public override void Open() {
        base.Open();
        m_Eraser.InitTex();
    }

}
