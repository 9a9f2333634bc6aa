/*
 * Slot puzzle: clicking a slot while a bag item named H3 to H7 is selected plugs that item in,
 * moving its image into the slot both here and in the linked Panel_Morden, and clicking a filled
 * slot gives the item back. m_myKey records which item sits in each slot. Start caches the
 * RectTransforms the click handler reparents, so it must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_MordenBig : PanelBase
{
    public Image[] m_USBImages;
    public Image[] m_Trigger;
    public Sprite[] m_USBSprite;

    private RectTransform[] m_USBParentTrans;
    private RectTransform[] m_USBTrans;

    /// <summary>
    /// Per slot, the item index 0 to 4 (H3 is 0), or -1 when empty; it has five entries.
    /// </summary>
    int[] m_myKey = { -1, -1, -1, -1, -1 };
    /// <summary>
    /// Solved when slot 0 holds H4, slot 1 H7, slot 2 H6, slot 3 H5 and slot 4 H3.
    /// </summary>
    string m_correctKey = "14320";

    public Panel_Morden m_panel;
    void Start()
    {
        m_USBTrans = new RectTransform[m_USBImages.Length];
        for (int i = 0; i < m_USBImages.Length; i++)
        {
            m_USBTrans[i] = m_USBImages[i].rectTransform;
        }
        m_USBParentTrans = new RectTransform[m_Trigger.Length];
        for (int i = 0; i < m_Trigger.Length; i++)
        {
            m_USBParentTrans[i] = m_Trigger[i].rectTransform;
        }
    }

    public void Btn_USBClick(int index)
    {
        if (m_myKey[index] == -1)
        {
            if (m_Mission.m_Bag.m_SelectedItem == null)
            {
                return;
            }

            int USBIndex;

            // An item's index is its digit minus 3; any other item leaves the slot untouched.
            switch (m_Mission.m_Bag.m_SelectedItem.m_Info.m_ItemName)
            {
                case "H3":
                    USBIndex = 0;
                    break;
                case "H4":
                    USBIndex = 1;
                    break;
                case "H5":
                    USBIndex = 2;
                    break;
                case "H6":
                    USBIndex = 3;
                    break;
                case "H7":
                    USBIndex = 4;
                    break;
                default:
                    return;
            }

            //Morden
            m_panel.m_LindesTrans[USBIndex].SetParent(m_panel.m_ContentTrans[index]);
            // Zero local position after reparenting places the image at the slot's origin.
            m_panel.m_LindesTrans[USBIndex].localPosition = Vector3.zero;
            m_panel.m_LindesImages[USBIndex].Visiable();

            //bigMorden
            m_USBTrans[USBIndex].SetParent(m_USBParentTrans[index]);
            m_USBTrans[USBIndex].localPosition = Vector3.zero;
            m_USBImages[USBIndex].ShowImage();

            m_myKey[index] = USBIndex;
            // Any empty slot adds "-1" to the string, so a match needs all five slots filled.
            if (string.Concat(m_myKey).Equals(m_correctKey))
            {
                for (int i = 0; i < m_Trigger.Length; i++)
                {
                    // Disabling raycasts on every slot locks the solved arrangement.
                    m_Trigger[i].raycastTarget = false;
                }
                (m_Mission as Mission7).m_IsSetLine = true;
            }
            m_Mission.m_Bag.UseItem(true);

            return;
        }
        else
        {
            // Rebuilds the item name from the stored index, e.g. index 2 gives "H5".
            string lineName = "H" + (m_myKey[index] + 3);
            m_Mission.m_Bag.GetItem(new ItemInfo(lineName, m_USBSprite[m_myKey[index]], ItemType.Normal));
            m_USBImages[m_myKey[index]].HideImage();
            m_panel.m_LindesImages[m_myKey[index]].InVisiable();

            // Cleared last, since the lines above still read the stored index.
            m_myKey[index] = -1;
        }
    }
}
