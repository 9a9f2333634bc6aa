/*
 * Base for sub-levels opened over a panel or mission: the four-argument Init records the name and
 * an optional bag item, then calls the virtual Init(o) that subclasses override to cast o to
 * whatever opened them.
 */
using UnityEngine;

/// <summary>
/// 子关卡
/// </summary>
public class MissionExtendsBase : MonoBehaviour
{
    /// <summary>
    /// 子关卡名字
    /// </summary>
    public string m_MEName { get; private set; }

    /// <summary>
    /// 是否获得背包里的物体
    /// </summary>
    public bool m_IsBagItem { get; private set; }

    /// <summary>
    /// 背包物品名
    /// </summary>
    public string m_BagItemName { get; private set; }

    public void Init(UnityEngine.Object o,string name,bool isBagitem = false, string BagitemName = null)
    {
        m_MEName = name;
        m_IsBagItem = isBagitem;
        m_BagItemName = BagitemName;
        // Called last, so an override can already read m_MEName, m_IsBagItem and m_BagItemName.
        Init(o);
    }

    public virtual void Init(UnityEngine.Object o){ }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 用完后是否会消失
    /// </summary>
    /// <param name="mission"></param>
    protected void RemoveFromBag(MissionBase mission)
    {
        BagItem item;
        // If HasItem finds no match nothing is deleted, but the sub-level is still closed below
        // when it is shown.
        if (mission.m_Bag.HasItem(m_BagItemName, out item))
        {
            mission.m_Bag.DeleteItem(item);
        } 
        if(gameObject.activeInHierarchy)
        {
            UIRoot.Instance.CloseME(this);
        }
    }
}
