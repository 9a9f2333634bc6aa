/*
 * Four flags record progress: beaker placed, Fe added, lamp lit and key shown. Whichever of
 * lighting and adding Fe comes second reveals the key, so both handlers contain the reveal. Once
 * the key shows, clicking the beaker with Tweezers consumes them, adds a KeyDirty Combi item and
 * resets the lamp and beaker art.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Steps on the table: place the acid beaker, then add Fe; the lamp can be lit at any point; the
/// key appears when Fe and fire are both present.
/// </summary>
public class Panel6_LeftTable : PanelBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_AlcoholLightImage;
    public UnityEngine.UI.Image m_AlcoholLightFireImage;
    public UnityEngine.UI.Image m_FeImage;
    public UnityEngine.UI.Image m_BeakerImage;
    public UnityEngine.UI.Image m_KeyImage;
    public UnityEngine.UI.Image m_FireBeakerWaterImage;
    public UnityEngine.UI.Image m_TweezersImage;
    public Sprite m_KeySprite;
    public Sprite m_TweezersSprite;
    //---------------------------------------private field
    private bool m_IsFireLight;
    private bool m_IsSetBeaker;
    private bool m_IsSetFe;
    private bool m_IsShowKey;
     /// <summary>
     /// This table panel's tweezers image is hidden when the tweezers are taken here.
     /// </summary>
     public Panel6_Table m_PanelTable;

    //---------------------------------------public method
    public void Btn_AlcoholLightClick() {
        if (m_Mission.m_Bag.IsSelect("Lighter"))
        {
            m_Mission.m_Bag.UseItem(true);
            m_AlcoholLightFireImage.ShowImage();
            m_AlcoholLightImage.HideImage(false);
            m_IsFireLight = true;
            // Fe was added before lighting, so the key is revealed at once without the Fe
            // animation.
            if (m_IsSetFe)
            {
                m_FeImage.HideImage();
                m_KeyImage.ShowImage();
                m_FireBeakerWaterImage.ShowImage();
                m_IsShowKey = true;
            }
        }
    }

    public void Btn_BeakerClick() {
        // Beaker clicks move through three stages: place the acid beaker, then add Fe, then pick
        // up the key with tweezers.
        if (m_IsSetBeaker)
        {
            if (m_IsSetFe)
            {
                // Requires the key to be shown. With Fe placed but the lamp unlit, this click does
                // nothing.
                if (m_IsShowKey && m_Mission.m_Bag.IsSelect("Tweezers"))
                {

                    m_Mission.m_Bag.UseItem(true);
                    m_Mission.m_Bag.GetItem(new ItemInfo("KeyDirty", m_KeySprite, ItemType.Combi));                
                    m_KeyImage.HideImage();
                    m_BeakerImage.HideImage(false);
                    m_FireBeakerWaterImage.HideImage();
                    m_AlcoholLightFireImage.HideImage();
                    m_AlcoholLightImage.ShowImage(false);
                }
            }
            //加入铁丝
            else if (m_Mission.m_Bag.IsSelect("Fe"))
            {
                m_IsSetFe = true;
                m_Mission.m_Bag.UseItem(true);
                //加入铁丝时点燃酒精灯
                if (m_IsFireLight)
                {
                    // Lamp already lit: the Fe is shown dropping in, and the key is revealed when
                    // that tween completes. m_IsShowKey is set only then, so a tweezers click
                    // during the animation is ignored.
                    m_FeImage.ShowImage().
                        OnComplete(delegate {
                        m_FeImage.HideImage();
                        m_FireBeakerWaterImage.ShowImage();
                        m_KeyImage.ShowImage();
                        m_IsShowKey = true;
                    });
                }
                //没有点燃时
                else
                {
                    m_FeImage.ShowImage();
                }
            }
        }
        else if (m_Mission.m_Bag.IsSelect("BeakerH2SO4"))
        {
            m_IsSetBeaker = true;
            m_Mission.m_Bag.UseItem(true);
            m_BeakerImage.ShowImage();
        }
    }

    public void Btn_GetTweezers() {
        m_Mission.m_Bag.GetItem(new ItemInfo("Tweezers", m_TweezersSprite, ItemType.Normal));
        m_TweezersImage.HideImage(false);
        // Hides the tweezers in both other views so the taken item no longer appears anywhere.
        m_PanelTable.m_TweezersImage.InVisiable();
        ((Mission6)m_Mission).m_TweezersImage.InVisiable();
    }

}
