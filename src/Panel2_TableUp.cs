/*
 * Upper table close-up: revealing object 0 makes the card clickable unless already taken, and
 * taking it adds a TableBook MissionExtension item to the bag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel2_TableUp : Panel2_TableBase
{
    public Image m_BookImage;//卡片的图片
    public Sprite m_BookSprite;//卡片的icon
    bool m_isGetBook;
    /// <summary>
    /// 获取卡片
    /// </summary>
    public void Btn_GetBook()
    {
        m_BookImage.HideImage(false);
        m_isGetBook = true;
        m_Mission.m_Bag.GetItem(new ItemInfo("TableBook", m_BookSprite, ItemType.MissionExtension));
    }
    public override void Btn_TableClick(int index)
    {
        base.Btn_TableClick(index);
        if (index == 0 && !m_isGetBook)
        {
            m_BookImage.raycastTarget = true;
        }
    }
}
