/*
 * Opens the ME1Box overlay with this panel, which the box uses to swap the shelf's closed and open
 * images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel1_Shelf : PanelBase {
    public Image m_CloseImage;
    public Image m_OpenImage;
    public Image m_Trigger;
    public GameObject m_MEBoxGo;

    public void Btn_PMClick() {
        UIRoot.Instance.OpenMissionExtends<ME1Box>(m_MEBoxGo,this);
    }
}
