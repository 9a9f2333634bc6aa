/*
 * Pointer presses pass to the base handler only while "Pen" is selected in the bag. On completion
 * the book's trigger accepts raycasts again and the pen leaves the bag.
 */
using UnityEngine.EventSystems;

public class BookColor : UIDETB {
    public ME2Book m_ME;

    public override void Complete() {
        m_ME.m_Trigger.raycastTarget = true;
        BagItem item = null;
        if (m_ME.m_mission.m_Bag.HasItem("Pen", out item)) {
            m_ME.m_mission.m_Bag.DeleteItem(item);
        }
    }

    public override void OnPointerDown(PointerEventData data) {
        if (m_ME.m_mission.m_Bag.IsSelect("Pen")) {
            base.OnPointerDown(data);
        }
    }
}
