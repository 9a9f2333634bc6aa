/*
 * Wall close-up of the fourth mission that opens the Lisa magnifier extension, passing itself, the
 * type ME4Lisa.Init expects.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel4_Wall : PanelBase
{
    public GameObject m_MELisaGo;
    /// <summary>
    /// 打开额外拓展页面
    /// </summary>
    public void Btn_OpenLisa()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MELisaGo, this);
    }
}
