/*
 * Scene controller for the second mission: it holds scene images that panels and extensions reveal
 * or hide, plus flags they set, and door clicks open the door panel until Panel2_Door sets
 * m_isOpenDoor, after which they move to the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission2 : MissionBase
{
    #region 大的物体
    //书桌下方可被点击的
    public Image[] m_TableDownImages;
    //书桌左方可被点击的
    public Image[] m_TableLeftImages;

    #endregion

    [HideInInspector]
    public bool m_isAnotherTipCut;//是否切割过卡片，贴到贴纸上
    public Image m_BookImage;//大图上书的图片
    public Image m_DoorImage;//刚开始门是关闭的图片

    public Panel2_Door m_PanelDoor;
    //是否开门，进入下一个场景
    [HideInInspector]
    public bool m_isOpenDoor;

    /// <summary>
    /// 门点击事件
    /// </summary>
    public void Btn_OpenDoor()
    {
        if (m_isOpenDoor)
            GameManager.Instance.GoNext();
        else
            m_PanelDoor.Open();
    }
}
