/*
 * Card-flash view for mission 9: using the selected "Card" item on it reveals the tip text here,
 * on the bar-table panel and in the mission scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 看六字箴言
/// </summary>
public class ME9FlashCard : MissionExtendsBase
{
    public Image m_Trigger;
    public Sprite m_CardBigSprite;
    public Text m_TipText;
    Panel9_BarTable m_panel;
    Mission9 m_mission;
    /// <summary>
    /// Opened either from Panel9_BarTable or from Mission9, and both paths fill m_panel and
    /// m_mission.
    /// </summary>
    public override void Init(UnityEngine.Object o)
    {
        // When opened from Mission9 this cast gives null, so the panel is read from the mission's
        // m_BarTablePanel instead.
        m_panel = (o as Panel9_BarTable);
        if (m_panel == null)
        {
            m_mission = o as Mission9;
            m_panel = m_mission.m_BarTablePanel;
        }
        else
        {
            m_mission = m_panel.m_Mission as Mission9;
        }
    }

    public void Btn_FlashCard()
    {
        // Nothing happens unless the selected bag item is "Card".
        if (m_mission.m_Bag.IsSelect("Card"))
        {
            BagItem bagItem = m_mission.m_Bag.m_SelectedItem;
            // The selected item's info is changed in place to a Tip carrying the big card sprite
            // before UseItem(false) is called; the trigger then stops taking clicks.
            bagItem.m_Info.m_ItemType = ItemType.Tip;
            bagItem.m_Info.m_BigSprite = m_CardBigSprite;
            m_mission.m_Bag.UseItem(false);
            m_TipText.ShowText();
            m_panel.m_TipText.Visiable();
            m_mission.m_TipText.Visiable();
            m_Trigger.raycastTarget = false;
        }
    }
}
