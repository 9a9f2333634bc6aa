/*
 * Creates mission prefabs from Resources and tracks the single mission currently open.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{

    public static MissionManager Instance { get; private set; }

    public RectTransform m_Root { get; private set; }//各种关卡

    public MissionBase m_MissionNow { get; private set; }

    public void Init()
    {
        Instance = this;
        m_Root = GameManager.Instance.m_UIRoot.m_MissionPanel;
    }

    /// <summary>
    /// Loads the prefab at AppConst.MissionPath plus the enum name and parents the instance under
    /// m_Root, keeping its local layout. It then calls Init and Open on it. Returns null if the
    /// prefab is missing or is not a T. The previous mission is not closed here, so callers close
    /// it first.
    /// </summary>
    public T OpenMission<T>(MissionName name) where T : MissionBase
    {
        GameObject go = Resources.Load<GameObject>(AppConst.MissionPath + name.ToString());
        if (go == null)
        {
            Debug.LogError(AppConst.MissionPath + "下不存在关卡预制体" + name.ToString());
            return null;
        }
        m_MissionNow = Instantiate(go).GetComponent<MissionBase>();
        m_MissionNow.transform.SetParent(m_Root, false);
        m_MissionNow.Init(this, name);
        m_MissionNow.Open();
        return m_MissionNow as T;
    }

    public void CloseMissionNow()
    {
        m_MissionNow.Close();
        Destroy(m_MissionNow.gameObject);
        m_MissionNow = null;
    }
}
