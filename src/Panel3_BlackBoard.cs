/*
 * Blackboard close-up of the third mission: the spectrum can be taken into the bag and hidden here
 * and in the scene, and the drum extension opens with this panel passed along, which ME3Drum.Init
 * needs to reach these images and the mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel3_BlackBoard : PanelBase
{
    public Image m_SpectrumImage;//望远镜的图片
    public Image m_DrumBrokenImage;//打破鼓的图片
    public Image m_HandleImage;//把手图标的图片
    public Sprite m_SpectrumSprite;//望远镜的Icon

    public GameObject m_MEDrumGo;
    /// <summary>
    /// 获得望远镜
    /// </summary>
    public void Btn_GetSpectrum()
    {
        m_Mission.m_Bag.GetItem(new ItemInfo("Spectrum", m_SpectrumSprite, ItemType.MissionExtension));
        m_SpectrumImage.HideImage();
        (m_Mission as Mission3).m_SpectrumImage.InVisiable();
    }
    /// <summary>
    /// 打开额外拓展页面
    /// </summary>
    public void Btn_OpenDrum()
    {
        UIRoot.Instance.OpenMissionExtends<ME3Drum>(m_MEDrumGo, this);
    }
}
