/*
 * Locker close-up of the third mission. Inserting the selected key uses it and disables the
 * keyhole trigger, and the scene marks the lockers open at once. When the insert tween finishes,
 * the key image hides and the open locker and awl appear. The awl can then be taken into the bag,
 * where ME3Drum needs it to break the drum.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Panel3_Lockers : PanelBase
{
    public Image m_KeyTrigger;//插入钥匙的响应区域
    public Image m_KeyImage;//插入钥匙的图片
    public Image m_LockersOpenImage;//打开柜子的图片
    public Image m_AwlImage;//锥子的图片
    public Sprite m_AwlSprite;//锥子的Icon

    /// <summary>
    /// 插入钥匙
    /// </summary>
    public void Btn_Open()
    {
        if (m_Mission.m_Bag.IsSelect("Key"))
        {
            m_Mission.m_Bag.UseItem();
            m_KeyTrigger.raycastTarget = false;
            m_KeyImage.ShowImage().OnComplete(() =>
            {
                m_KeyImage.HideImage();
                m_LockersOpenImage.ShowImage();
                m_AwlImage.ShowImage(true);
            });
            (m_Mission as Mission3).m_LockersOpenImage.Visiable();
        }
    }
    /// <summary>
    /// 获得锥子
    /// </summary>
    public void Btn_GetAwl()
    {
        m_Mission.m_Bag.GetItem(new ItemInfo("Awl", m_AwlSprite, ItemType.Normal));
        m_AwlImage.HideImage();
    }
}
