/*
 * Box on the mission 8 table: Init keeps the Panel8_Table that opened it, and Success swaps the
 * closed image for open ones here and on the panel and lets the key be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME8TableBox : SPMBase
{
    public Image m_CloseImage;
    public Image m_OpenImage;
    public Image m_KeyImage;
    public Image m_KeyTrigger;
    public Sprite m_KeySprite;

    Panel8_Table m_table;
    public override void Init(UnityEngine.Object o)
    {
        m_table = (o as Panel8_Table);
    }
    protected override void Success()
    {
        m_CloseImage.HideImage();
        m_OpenImage.ShowImage();
        m_table.m_BoxOpenImage.ShowImage();
        m_KeyImage.ShowImage();
        m_KeyTrigger.raycastTarget = true;
    }
    public void Btn_GetKey()
    {
        // Raycasts are turned off first so the key can be taken once, added to the bag as
        // "DoorKey".
        m_KeyTrigger.raycastTarget = false;
        m_KeyImage.HideImage();
        m_table.m_Mission.m_Bag.GetItem(new ItemInfo("DoorKey", m_KeySprite));
    }
}
