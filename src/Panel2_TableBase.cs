/*
 * Shared base for the second mission's table close-ups: clicking a table object slides it to a
 * fixed target over one second and stops it taking clicks, and subclasses add their own follow-up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel2_TableBase : PanelBase
{
    #region 获取的Transform
    public RectTransform[] m_TableTrans;//桌子上的文件夹，牛奶，星座
    protected Image[] m_tableImages;//桌子上的文件夹，牛奶，星座 的image
    #endregion

    #region 移动的目标位置和点击区域的目标位置
    /// <summary>
    /// Indexed like m_TableTrans, one target for each of the three objects.
    /// </summary>
    protected Vector2[] m_targetPos = new Vector2[] {
        new Vector2(-488, 30),   //文件夹
        new Vector2(-130, 60),   //牛奶
        new Vector2(228, 30) };  //星座
    protected Vector2[] m_regionPos = new Vector2[] {
        new Vector2(-460, 130),   //文件夹
        new Vector2(-130, 160),   //牛奶
        new Vector2(215, 130) };  //星座
    #endregion

    #region 获取的动画区域image组件
    private void Start()
    {
        // Start caches each object's Image so Btn_TableClick can turn off its raycast target; the
        // array is null until Start has run.
        m_tableImages = new Image[m_TableTrans.Length];
        for (int i = 0; i < m_TableTrans.Length; i++)//获取渲染的透明度
        {
            m_tableImages[i] = m_TableTrans[i].GetComponent<Image>();

        }
    }
    #endregion
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="index">物体的值</param>
    public virtual void Btn_TableClick(int index)
    {
        // Example: index 1 slides the second object to (-130, 60); index must be below both
        // m_TableTrans.Length and 3.
        m_TableTrans[index].DOAnchorPos(m_targetPos[index], 1);
        m_tableImages[index].raycastTarget = false;
    }
}
