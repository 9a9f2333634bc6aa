/*
 * Bookshelf close-up of the second mission: the book can be taken into the bag as a
 * MissionExtension item, which also hides it in the scene, while a doll rotates back and forth in
 * an endless tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel2_BookShelf : PanelBase
{
    public Image m_BookImage;//书的图片
    public Sprite m_BookSprite;//书的icon
    public RectTransform m_SunnyDollTrans;//阳光栏摇晃的动画
    #region 调用DOTween动画
    private void Start()
    {
        // SetAutoKill(false) keeps the endlessly looping tween alive so Open and Close can toggle
        // its pause state rather than recreate it.
        m_SunnyDollTrans.DORotate(new Vector3(0, 0, 10), 3).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false);
    }
    public override void Open()
    {
        base.Open();
        m_SunnyDollTrans.DOTogglePause();
    }
    public override void Close()
    {
        base.Close();
        m_SunnyDollTrans.DOTogglePause();
    }
    #endregion
    /// <summary>
    /// 获取书
    /// </summary>
    public void Btn_GetBook()
    {
        m_BookImage.HideImage();
        m_Mission.m_Bag.GetItem(new ItemInfo("Book", m_BookSprite, ItemType.MissionExtension));
        (m_Mission as Mission2).m_BookImage.InVisiable();
    }
}
