/*
 * Scene controller for the fourth mission: it keeps scene images that panels and extensions
 * change, opens the painting extension passing itself, and sends door clicks to the door panel
 * until Panel4_Door sets m_isOpen, after which they advance the scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mission4 : MissionBase
{
    public Image[] m_PenImages;//桌子上画笔的图片
    public Image m_PaintImage;//墙上画的图片
    public Image m_DoorImage;//门开启后的图片
    public Image m_BoxOpenImage;//Box开启后的图片

    public GameObject m_MEPaintGo;

    public Panel4_Door m_panel;
    [HideInInspector]
    public bool m_isOpen;
    /// <summary>
    /// 打开额外拓展界面
    /// </summary>
    public void Btn_OpenPaint()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEPaintGo, this);
    }

    /// <summary>
    /// 点击门换场景
    /// </summary>
    public void Btn_OpenDoor()
    {
        if (m_isOpen)
        {
            GameManager.Instance.GoNext();
        }
        else
            m_panel.Open();
    }
}
