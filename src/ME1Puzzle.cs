/*
 * Puzzle overlay that accepts only the "Part2" bag item. Using it reveals the part image, and once
 * that tween ends every piece transform is lifted to the front in array order.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ME1Puzzle : MissionExtendsBase {
    public Image m_Item2Image;
    public RectTransform[] m_ItemTrans;

    Panel1_Puzzle m_panel;
    public override void Init(UnityEngine.Object o) {
        m_panel = o as Panel1_Puzzle;
    }

    public void Btn_ItemClick() {
        if(m_panel.m_Mission.m_Bag.IsSelect("Part2")){
            m_panel.m_Mission.m_Bag.UseItem(true);
            m_Item2Image.ShowImage(false).OnComplete(() => {
                // In Unity UI later siblings draw on top, so the last array entry ends up
                // frontmost.
                for(int i = 0; i < m_ItemTrans.Length; i++) {
                    m_ItemTrans[i].SetAsLastSibling();
                }
            });
        }
    }
}
