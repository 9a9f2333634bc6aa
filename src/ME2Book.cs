/*
 * Book overlay where the selected "Knife" cuts out a tip. The bag use, the raw image hide and the
 * new combinable "Tip1" item happen at once. Removal from the bag waits until the trigger image
 * has shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ME2Book : MissionExtendsBase {
    public Image m_Trigger;
    public RawImage m_RawImage;
    public Sprite m_Tip1Sprite;
    public Sprite m_Tip1SpriteBig;

    public override void Init(UnityEngine.Object o) {
        m_mission = o as Mission2;
    }

    public Mission2 m_mission { get; private set; }

    public void Btn_CutOut() {
        if (m_mission.m_Bag.IsSelect("Knife")) {
            // The flag is read before it is set, so the first cut passes false and every later cut
            // passes true.
            m_mission.m_Bag.UseItem(m_mission.m_isAnotherTipCut);
            m_mission.m_isAnotherTipCut = true;
            m_Trigger.ShowImage(false).OnComplete(() => {
                RemoveFromBag(m_mission);
            });
            m_RawImage.HideRawImage();
            m_mission.m_Bag.GetItem(new ItemInfo("Tip1", m_Tip1Sprite, ItemType.Combi, m_Tip1SpriteBig));
        }
    }
}
