/*
 * Base for a close-up panel inside a mission: Open registers it with UIRoot's close button and
 * shows it, Close only hides it, and m_Mission links back to the owning mission.
 */
using UnityEngine;
/// <summary>
/// 关卡界面 基类
/// </summary>
public class PanelBase: MonoBehaviour
{
    /// <summary>
    /// 所属关卡
    /// </summary>
    public MissionBase m_Mission;

    public virtual void Open()
    {
        UIRoot.Instance.ShowCloseButton(this);
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
