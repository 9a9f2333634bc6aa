/*
 * Shows this panel's tip sprite in the shared tips overlay when clicked.
 */
using UnityEngine;

public class Panel10_BiliBoard : PanelBase {
    public Sprite m_TipSprite;

    public void Btn_ShowTip() {
        UIRoot.Instance.OpenMETips(m_TipSprite);
    }
}
