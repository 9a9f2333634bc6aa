/*
 * When the door code is solved, this closes the topmost overlay (telling the bag if it came from
 * one), hides the door panel's image and shows the mission's door.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ME1Door : PMBase {

    Panel1_Door m_panel;

    public override void Init(UnityEngine.Object o) {
        m_panel = o as Panel1_Door;
    }

    protected override void Success() {
        UIRoot.Instance.CloseMEWithBag();
        m_panel.m_DoorImage.HideImage(true);
        (m_panel.m_Mission as Mission1).m_DoorImage.Visiable();
    }
}
