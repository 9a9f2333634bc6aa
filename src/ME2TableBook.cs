/*
 * Book close-up of the second mission: with the knife selected, clicking the sticker uses the
 * knife, hides the tip image, adds a Tip2 Combi item to the bag and reveals the picture
 * underneath.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ME2TableBook : MissionExtendsBase
{
    public Image m_TipImage;//便签图片
    public Image m_CutoutImage;//如果用小刀切割贴纸露出的图片
    public Sprite m_Tip2Sprite;//Tip2的图标

    Mission2 m_mission;
    public override void Init(Object o)
    {
        m_mission = o as Mission2;
    }
    /// <summary>
    /// 切割并获得贴纸
    /// </summary>
    public void Btn_CutImage()
    {
        if (m_mission.m_Bag.IsSelect("Knife"))//点击使用小刀切割
        {
            // The flag is read before it is set, so the first cut passes false to UseItem and any
            // later cut passes true.
            m_mission.m_Bag.UseItem(m_mission.m_isAnotherTipCut);
            m_mission.m_isAnotherTipCut = true;
            m_TipImage.HideImage().OnComplete(() => { RemoveFromBag(m_mission); });
            m_mission.m_Bag.GetItem(new ItemInfo("Tip2", m_Tip2Sprite, ItemType.Combi));
            m_CutoutImage.ShowImage();
        }
    }
}
