/*
 * Password box of the second mission: when the entered keys match the expected ones, a
 * password-right tween plays on m_ContentText, and on completion Success hides the closed and
 * correct-password images and makes the key clickable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ME2Box : PMBase
{
    public Image m_CloseImage;//没有打开时的图片
    public Image m_RightImage;//输入密码正确的图片
    public Image m_KeyImage;//取下密钥的图片
    public Sprite m_KeySprite;//钥匙的图片
    Mission2 m_mission;
    public override void Init(Object o)
    {
        m_mission = o as Mission2;
    }

    protected override void Success()
    {
        base.Success();
        m_RightImage.HideImage();
        m_CloseImage.HideImage();
        m_KeyImage.raycastTarget = true;
    }

    //成功输入密码时
    public void Btn_RightClick()
    {
        if (m_myKey.Equals(m_CorrectKeys))
        {
            m_ContentText.PasswordRight().OnComplete(Success);
        }
    }
    /// <summary>
    /// 获取密钥
    /// </summary>
    public void Btn_Getkey()
    {
        // The key goes into the bag at once, while RemoveFromBag runs only after the key image's
        // hide tween completes.
        m_KeyImage.HideImage().OnComplete(() => { RemoveFromBag(m_mission);});
        m_mission.m_Bag.GetItem(new ItemInfo("Key", m_KeySprite, ItemType.Normal));
    }
}
