/*
 * Password box in the cupboard: on success it hides the closed picture here and on the cupboard
 * panel and makes the key clickable, and clicking the key adds Key2, the item Panel4_Door asks
 * for.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME4Box2 : PMBase
{
    public Image m_CloseImage;//没有打开时的图片
    public Image m_KeyImage;//取下密钥的图片
    public Sprite m_KeySprite;//密钥的图片
    Panel4_Cupboard m_panel;

    public override void Init(Object o)
    {
        m_panel = o as Panel4_Cupboard;
    }

    protected override void Success()
    {
        base.Success();
        m_CloseImage.HideImage();
        m_panel.m_BoxCloseImage.HideImage();
        m_KeyImage.raycastTarget = true;
    }

    /// <summary>
    /// 获取密钥
    /// </summary>
    public void Btn_GetKey()
    {
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Key2", m_KeySprite, ItemType.Normal));
        m_KeyImage.HideImage();
    }
}
