/*
 * Colour-pen puzzle on the fourth mission's painting. Init takes a PenColored from every green,
 * red and purple image and hands each group the texture and max alpha of its first member. Each
 * frame Update makes only the group matching the selected pen clickable. CompleteColor records a
 * finished colour and removes that pen from the bag, and after all three the broken painting
 * appears. Btn_BrokenImage then shows it enlarged with the key, and the next click takes the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME4Paint : MissionExtendsBase
{
    public RawImage[] m_GreenImages;
    public RawImage[] m_RedImages;
    public RawImage[] m_PurpleImages;
    /// <summary>
    /// Parallel to the image arrays above, filled by Init.
    /// </summary>
    PenColored[] m_GreenPen;
    PenColored[] m_RedPen;
    PenColored[] m_PurplePen;
    public Image m_PaintBrokenImage;//画打破后的图片
    public Image m_PaintBrokenBigImage;//打开这个额外拓展后，显示出的打破的画
    public Image m_KeyImage;//密钥的图片
    public Sprite m_KeySprite;//密钥的icon

    /// <summary>
    /// Each flag is set only by CompleteColor and is never cleared.
    /// </summary>
    bool m_IsCompleteRed;//是否完成了红色
    bool m_IsCompleteGreen;//是否完成了绿色
    bool m_IsCompletePurple;//是否完成了紫色

    public Mission4 m_Mission { get; private set; }
    /// <summary>
    /// Set by the first click on the broken painting, and it decides which branch Btn_BrokenImage
    /// takes.
    /// </summary>
    bool m_IsBrokenPaint;
    public override void Init(Object o)
    {
        m_Mission = o as Mission4;
        // Each colour needs at least one image, each carrying a PenColored, because Init reads
        // index 0 of every group.
        m_GreenPen = new PenColored[m_GreenImages.Length];
        m_RedPen = new PenColored[m_RedImages.Length];
        m_PurplePen = new PenColored[m_PurpleImages.Length];
        for (int i = 0; i < m_GreenImages.Length; i++)
        {
            m_GreenPen[i] = m_GreenImages[i].GetComponent<PenColored>();
        }
        for (int i = 0; i < m_RedImages.Length; i++)
        {
            m_RedPen[i] = m_RedImages[i].GetComponent<PenColored>();
        }
        for (int i = 0; i < m_PurpleImages.Length; i++)
        {
            m_PurplePen[i] = m_PurpleImages[i].GetComponent<PenColored>();
        }
        //初始化画面的透明度
        m_GreenPen[0].InitTex();
        // InitTex runs on each group's first pen before its m_nowTex and m_maxAlpha are read for
        // the others.
        m_RedPen[0].InitTex();
        m_PurplePen[0].InitTex();
        //获取第一个数据的透明度
        Texture2D texg = m_GreenPen[0].m_nowTex;
        Texture2D texr = m_RedPen[0].m_nowTex;
        Texture2D texp = m_PurplePen[0].m_nowTex;
        //给其它画面数据的透明度赋值
        for (int i = 1; i < m_GreenPen.Length; i++)
            m_GreenPen[i].SetTexRender(texg, m_GreenPen[0].m_maxAlpha);
        for (int i = 1; i < m_RedPen.Length; i++)
            m_RedPen[i].SetTexRender(texr, m_RedPen[0].m_maxAlpha);
        for (int i = 1; i < m_PurpleImages.Length; i++)
            m_PurplePen[i].SetTexRender(texp, m_PurplePen[0].m_maxAlpha);
    }
    /// <summary>
    /// 完成后标记标志，点击额外拓展画的时候使用，让人物站到对应的位置后，点击按钮使用画笔(彩色画笔降低对应颜色的不透明度)
    /// </summary>
    /// <param name="type"></param>
    public void CompleteColor(PenColored.PenType type)
    {
        if (type == PenColored.PenType.GreenPen)
        {
            m_IsCompleteGreen = true;
        }
        else if (type == PenColored.PenType.RedPen)
        {
            m_IsCompleteRed = true;
        }
        else if (type == PenColored.PenType.PurplePen)
        {
            m_IsCompletePurple = true;
        }
        // The pen is looked up by the enum name, so the bag item must be named GreenPen, RedPen or
        // PurplePen; if it is not found, nothing is deleted.
        BagItem item;
        //删除Bag中的画笔
        if (m_Mission.m_Bag.HasItem(type.ToString(), out item))
        {
            m_Mission.m_Bag.DeleteItem(item);
        }
        // The reveal needs all three flags, in any order; repeating a colour only sets its flag
        // again.
        if (m_IsCompleteGreen && m_IsCompletePurple && m_IsCompleteRed)
        {
            m_PaintBrokenImage.ShowImage();
            m_PaintBrokenBigImage.raycastTarget = true;
            m_Mission.m_PaintImage.Visiable();
        }
        
    }

    /// <summary>
    /// Every frame all three groups are first made unclickable, then at most one is enabled; the
    /// checks run green, red, purple, so the first selected match wins.
    /// </summary>
    private void Update()
    {
        for (int i = 0; i < m_GreenImages.Length; i++)
        {
            m_GreenImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_RedImages.Length; i++)
        {
            m_RedImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_PurpleImages.Length; i++)
        {
            m_PurpleImages[i].raycastTarget = false;
        }
        if (m_Mission.m_Bag.IsSelect(PenColored.PenType.GreenPen.ToString()))
        {
            for (int i = 0; i < m_GreenImages.Length; i++)
            {
                m_GreenImages[i].raycastTarget = true;
            }
        }
        else if (m_Mission.m_Bag.IsSelect(PenColored.PenType.RedPen.ToString()))
        {
            for (int i = 0; i < m_RedImages.Length; i++)
            {
                m_RedImages[i].raycastTarget = true;
            }
        }
        else if (m_Mission.m_Bag.IsSelect(PenColored.PenType.PurplePen.ToString()))
        {
            for (int i = 0; i < m_PurpleImages.Length; i++)
            {
                m_PurpleImages[i].raycastTarget = true;
            }
        }
    }
    //拿到钥匙
    public void Btn_BrokenImage()
    {
        // First click reveals the enlarged broken painting and the key; the next adds a Key to the
        // bag and stops the big image taking clicks.
        if (m_IsBrokenPaint)
        {
            m_Mission.m_Bag.GetItem(new ItemInfo("Key", m_KeySprite, ItemType.Normal));
            m_KeyImage.HideImage();
            m_PaintBrokenBigImage.raycastTarget = false;
        }
        else
        {
            m_PaintBrokenBigImage.ShowImage();
            m_KeyImage.ShowImage();
            m_PaintBrokenImage.HideImage();
            m_IsBrokenPaint = true;
        }
    }
}
