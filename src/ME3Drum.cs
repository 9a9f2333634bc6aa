/*
 * Two-step drum interaction for the third mission. With the awl selected, the first click breaks
 * the drum and shows the broken drum and handle here, on the blackboard panel and in the scene.
 * The next click takes the handle into the bag and hides it everywhere. Init needs a
 * Panel3_BlackBoard whose mission is a Mission3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME3Drum : MissionExtendsBase
{
    public Image m_DrumBrokenImage;//鼓打破后的图片
    public Image m_HandleImage;//把手的图片
    public Sprite m_HandleSprite;//把手的icon
    bool m_isBrokenDrum;//是否已经打破了鼓

    Panel3_BlackBoard m_panel;
    Mission3 m_mission;
    public override void Init(Object o)
    {
        m_panel = o as Panel3_BlackBoard;
        m_mission = m_panel.m_Mission as Mission3;
    }
    /// <summary>
    /// 获得把手
    /// </summary>
    public void Btn_Gethandle()
    {
        // Once the drum is broken, a click takes the handle whatever item is selected.
        if (m_isBrokenDrum)
        {
            m_mission.m_Bag.GetItem(new ItemInfo("Handle", m_HandleSprite, ItemType.Normal));
            m_HandleImage.HideImage();
            m_panel.m_HandleImage.HideImage();
            m_mission.m_HandleImage.InVisiable();//把手图标隐藏
            m_DrumBrokenImage.raycastTarget = false;
        }
        else if (m_mission.m_Bag.IsSelect("Awl"))
        {
            m_isBrokenDrum = true;
            m_HandleImage.ShowImage();
            m_DrumBrokenImage.ShowImage();
            m_panel.m_DrumBrokenImage.ShowImage();
            m_panel.m_HandleImage.ShowImage();
            m_mission.m_DrumBrokenImage.Visiable();
            m_mission.m_HandleImage.Visiable();
            // The awl stays in the bag; it is deselected only after all the broken images are
            // shown.
            m_mission.m_Bag.UseItem();
        }
    }
}
