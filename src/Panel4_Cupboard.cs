/*
 * Cupboard close-up of the fourth mission: it opens either the tip-painting extension or the
 * password box extension, passing itself, and holds the closed-box image that ME4Box2 hides on
 * success.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel4_Cupboard : PanelBase
{
    public Image m_BoxCloseImage;//没有打开箱子的图片
    public GameObject m_ME4TipPaintGo;
    public GameObject m_ME4Box2Go;
    /// <summary>
    /// 打开额外拓展页面
    /// </summary>
    public void Btn_OpenTipPaint()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_ME4TipPaintGo, this);
    }
    /// <summary>
    /// 打开额外拓展页面
    /// </summary>
    public void Btn_OpenBox()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_ME4Box2Go, this);
    }
}
