/*
 * Pour animation for filling a beaker from a cupboard bottle. Open(i) picks bottle i and resets
 * every tween and position to the start pose. Clicking the bottle while the matching beaker stage
 * is selected in the bag renames that item to the next stage. It then plays a chained sequence:
 * the top lifts, the bottle tilts over the beaker, the liquid shows, and everything returns.
 */
using DG.Tweening;
using UnityEngine;

public class ME6Bottle : MissionExtendsBase
{
    //-----------------------------------public field
    public UnityEngine.UI.Image m_IconImage;
    public UnityEngine.UI.Image m_BeakerImage;
    public UnityEngine.UI.Image m_WaterImage;
    public Sprite[] m_BottleSprites;
    public Sprite m_WaterBeakerSprite;
    public RectTransform m_TopTrans;

    //------------------------------------private field
    private UnityEngine.RectTransform m_IconTrans;
    private Mission6 m_mission;
    private int index;
    /// <summary>
    /// Stage names in order: the selected beaker must be m_itemNames[index] and becomes
    /// m_itemNames[index + 1]. For example, bottle 1 turns BeakerH2O into BeakerH2SO4.
    /// Panel6_CupBoardLeft calls Open only with 0 or 1.
    /// </summary>
    private string[] m_itemNames = { "Beaker", "BeakerH2O", "BeakerH2SO4" };

    //--------------------------------------public method
    public override void Init(Object o)
    {
        m_mission = o as Mission6;
        m_IconTrans = m_IconImage.rectTransform;
    }
    public void Open(int i)
    {
        index = i;
        m_IconImage.sprite = m_BottleSprites[i];
        m_IconImage.raycastTarget = true;

        // Killing running tweens first stops a sequence left from an earlier open from moving the
        // pieces after they are reset below.
        m_TopTrans.DOKill(false);
        m_IconTrans.DOKill(false);
        m_WaterImage.DOKill(false);

        m_BeakerImage.InVisiable();
        m_WaterImage.InVisiable();
        m_TopTrans.anchoredPosition = new Vector2(-212, 162);
        m_IconTrans.anchoredPosition = new Vector2(-218, -1);
        m_IconTrans.rotation = Quaternion.Euler(0, 0, 0);

    }
    public void Btn_ItemClick()
    {
        if (m_mission.m_Bag.IsSelect(m_itemNames[index]))
        {

            // Turned off so the bottle cannot be clicked again during the animation; Open turns it
            // back on.
            m_IconImage.raycastTarget = false;
            // The bag entry is renamed and re-iconed before UseItem(false) is called.
            m_mission.m_Bag.m_SelectedItem.m_Info.m_ItemName = m_itemNames[index + 1];
            m_mission.m_Bag.m_SelectedItem.m_Icon.sprite = m_WaterBeakerSprite;
            m_mission.m_Bag.UseItem(false);
            m_BeakerImage.ShowImage();
            // Bottle 1 is poured into a beaker that already holds water, so its liquid image is
            // shown before the pour instead of only at the tilt.
            if (index == 1)
            {
                m_WaterImage.ShowImage();
            }

            // Each step starts in the previous tween's OnComplete. The sequence runs: top up to y
            // 277 over 1 s; bottle tilts -90° over 0.5 s; liquid shows; bottle returns over 0.5 s;
            // top drops back to 162.
            m_TopTrans.DOAnchorPosY(277, 1).OnComplete(
                delegate
                {
                    m_IconTrans.DOLocalMove(new Vector2(-100, 184), 0.5f);
                    m_IconTrans.DOLocalRotate(new Vector3(0, 0, -90), 0.5f).OnComplete(delegate
                    {
                        m_WaterImage.ShowImage().OnComplete(
                            delegate
                            {
                                m_BeakerImage.HideImage();
                                m_WaterImage.HideImage();
                                m_IconTrans.DORotate(Vector3.zero, 0.5f);
                                m_IconTrans.DOLocalMove(new Vector2(-218, -1), 0.5f).OnComplete(delegate
                                {
                                    m_TopTrans.DOLocalMoveY(162, 1);
                                });
                            });
                    });
                }
                );
        }
    }
}
