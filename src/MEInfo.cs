/*
 * Serializable record naming a sub-level, its parent and its GameObject, editable in the inspector
 * through MissionBase.m_MEinfos.
 */
using System;
using UnityEngine;

/// <summary>
/// 子关卡信息
/// </summary>
[Serializable]
public class MEInfo
{
    public string m_Name;
    public string m_Parent;
    public GameObject m_MEGo;
}
