/*
 * Box close-up of the fourth mission; it opens the box extension and holds the open image that
 * ME4Box shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel4_Box : PanelBase
{
    public Image m_BoxOpenImage;//箱子打开之后的图片
    public GameObject m_ME4BoxGo;

    /// <summary>
    /// 打开额外拓展页面
    /// </summary>
    public void Btn_OpenBox()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_ME4BoxGo, this);
    }
}
