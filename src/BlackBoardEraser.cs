/*
 * Pointer presses reach the base UIDETB handler only while "Eraser" is the selected bag item. When
 * the base reports completion, the eraser is taken out of the bag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BlackBoardEraser : UIDETB {
    public Mission1 m_Mission;

    public override void OnPointerDown(PointerEventData data) {
        if (m_Mission.m_Bag.IsSelect("Eraser")) {
            base.OnPointerDown(data);
        }
    }

    public override void Complete() {
        BagItem item=null;
        if(m_Mission.m_Bag.HasItem("Eraser",out item)) {
            m_Mission.m_Bag.DeleteItem(item);
        }
    }
}
