/*
 * Left cupboard. The lighter is taken once; its trigger is turned off first. Both bottles open the
 * shared ME6Bottle window with the mission: index 0 for the water bottle and 1 for the SO3 bottle.
 * The index decides which beaker stage the pour accepts.
 */
using UnityEngine;

public class Panel6_CupBoardLeft : PanelBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_LighterImage;
    public UnityEngine.UI.Image m_LighterTrigger;
    public Sprite m_LighterSprite;
    public GameObject m_MEBottleGo;

    //---------------------------------------private field

    //---------------------------------------public method
    public void Btn_GetLighter()
    {
        m_LighterTrigger.raycastTarget = false;
        m_LighterImage.HideImage();
        m_Mission.m_Bag.GetItem(new ItemInfo("Lighter", m_LighterSprite, ItemType.Normal));
    }

    public void Btn_GetWater()
    {
        // OpenMissionExtends returns the ME6Bottle, so Open can reset it for this bottle.
        UIRoot.Instance.OpenMissionExtends<ME6Bottle>(m_MEBottleGo, m_Mission).Open(0);
    }

    public void Btn_GetSO3()
    {
        UIRoot.Instance.OpenMissionExtends<ME6Bottle>(m_MEBottleGo, m_Mission).Open(1);
    }

}
