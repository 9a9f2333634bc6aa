/*
 * Base for UI windows. Init stores the owning manager and window name, and Open activates the
 * window and moves it to the last sibling so it draws above its siblings. The back button plays a
 * click sound and asks the manager to close this window by name.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour
{
    public WindowName m_WindowName { get; private set; }

    protected WindowManager m_manager { get; private set; }

    /// <summary>
    /// 打开界面
    /// </summary>
    public virtual void Open()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// 初始化界面(指定界面管理者和界面名称)
    /// </summary>
    public virtual void Init(WindowManager manager, WindowName name)
    {
        m_manager = manager;
        m_WindowName = name;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public virtual void Close()
    {

    }

    /// <summary>
    /// 返回键
    /// </summary>
    public void Btn_CloseWindow()
    {
        SoundManager.Instance.PlayButtonEffect();
        // Init must have run first, otherwise m_manager is unset.
        m_manager.CloseWindow(m_WindowName);
    }
}
