/*
 * Right table close-up that opens the garbage extension, passing itself, the type ME2Garbage.Init
 * expects.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel2_TableRight : Panel2_TableBase
{
    public GameObject m_MEGarbageGo;
    public void Btn_OpenGarbage()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEGarbageGo, this);
    }
}
