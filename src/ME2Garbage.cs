/*
 * Lets the player take a knife and a pen from the garbage: each button hides its picture and adds
 * a Normal item to the bag of the right-table panel's mission.
 */
using UnityEngine;
using UnityEngine.UI;
public class ME2Garbage : MissionExtendsBase
{
    public Image m_KnifeImage;//小刀的图片
    public Image m_PenImage;//笔的图片
    public Sprite m_KnifeSprite;//小刀的图片
    public Sprite m_PenSprite;//笔的图片

    Panel2_TableRight m_panel;

    /// <summary>
    /// Init must run before either button, since both reach the bag through m_panel.
    /// </summary>
    public override void Init(Object o)
    {
        m_panel = o as Panel2_TableRight;
    }
    /// <summary>
    /// 获得小刀
    /// </summary>
    public void Btn_GetKnife()
    {
        m_KnifeImage.HideImage();
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Knife", m_KnifeSprite, ItemType.Normal));
    }
    /// <summary>
    /// 获得笔
    /// </summary>
    public void Btn_GetPen()
    {
        m_PenImage.HideImage();
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Pen", m_PenSprite, ItemType.Normal));
    }
}
