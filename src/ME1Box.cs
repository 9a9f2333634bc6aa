/*
 * Password box opened from the shelf panel. A correct key plays the success tween, then Success
 * shows the box open in three places: this overlay, the shelf panel and the mission scene. It also
 * reveals a part that Btn_GetPart2 moves into the bag as "Part2".
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ME1Box : PMBase {
    public Image m_RightImage;
    public Image m_CloseImage;
    public Image m_OpenImage;

    public Image m_PartImage;
    public Sprite m_PartSprite;

    Panel1_Shelf m_panel;

    /// <summary>
    /// The shelf panel passes itself as the init object, so the cast succeeds; any other object
    /// leaves m_panel null.
    /// </summary>
    public override void Init(Object o) {
        m_panel = o as Panel1_Shelf;
    }

    protected override void Success() {
        base.Success();
        m_RightImage.HideImage(false);
        m_PartImage.ShowImage(true);
        m_CloseImage.HideImage();
        m_OpenImage.ShowImage();
        m_panel.m_CloseImage.HideImage();
        m_panel.m_OpenImage.ShowImage();
        // Assumes the panel's mission is a Mission1; otherwise the cast yields null.
        Mission1 mission = m_panel.m_Mission as Mission1;
        mission.m_BoxCloseImage.InVisiable();
        mission.m_BoxOpenImage.Visiable();
    }

    public void Btn_RightClick() {
        if (m_myKey.Equals(m_CorrectKeys)) {
            m_ContentText.PasswordRight().OnComplete(Success);
        }
    }
    public void Btn_GetPart2() {
        m_PartImage.HideImage(false);
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Part2", m_PartSprite));
    }
}
