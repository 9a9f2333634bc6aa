/*
 * Editor helpers for a mission scene: context-menu commands that hide every interactive object in
 * m_MissionObjects, and that sort that array by object name.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡数据类
/// </summary>
public partial class MissionBase : MonoBehaviour
{
    [Header("关卡相关")]
    public GameObject[] m_MissionObjects;
    public SoundClipName m_BGMName;
    public Vector2 m_TipBtnPos;

    [Header("页面相关")]
    public StartType m_LoadingEnterType = StartType.Mission;

    protected Tweener m_AButtonCtrl;//佩奇帮助系统->A键提示动画相关

    #region 辅助
    #region 隐藏物体
    [ContextMenu("Hide")]
    public void Hide()
    {
        // Each entry must carry a MissionItem component; Hide is called on each one in array
        // order.
        for (int i = 0; i < m_MissionObjects.Length; i++)
        {
            m_MissionObjects[i].GetComponent<MissionItem>().Hide();
        }
    }
    #endregion
    #region 交互物体排序
    [ContextMenu("Sort")]
    public void Sort()
    {
        // Orders objects by name with a culture-sensitive string comparison so the list stays
        // stable in the editor.
        Array.Sort(m_MissionObjects, new NameComparer());
    }

    /// <summary>
    /// Non-generic comparer for Array.Sort: both arguments are cast to GameObject and compared by
    /// their names.
    /// </summary>
    private class NameComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return (x as GameObject).name.CompareTo((y as GameObject).name);
        }
    }
    #endregion
    #endregion
}
