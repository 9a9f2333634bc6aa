using UnityEngine;
using UnityEngine.UI;

public class Panel3_PianoBig : PanelBase
{
    /// <summary>
    /// The melody is compared as one string, one character per key press.
    /// </summary>
    private string m_correctKey = "55756432";
    private string m_myKey = string.Empty;
    public Image[] m_KeyItemImages;
    public Image m_BoxOpenImage;
    public Image m_KeyImage;
    public Sprite m_KeySprite;

    public Panel3_Piano m_Panel;

    public void Btn_KeyClick(string note)
    {
        m_myKey += note;
        // Example: after "557" a press of "4" gives "5574", which fails the prefix check and
        // resets. A wrong note gives a clean restart, so that note is lost rather than taken as a
        // new first note.
        if (m_correctKey.Equals(m_myKey))
        {
            // The keys are locked after success so more presses cannot change the input.
            for (int i = 0; i < m_KeyItemImages.Length; i++)
                m_KeyItemImages[i].raycastTarget = false;
            m_BoxOpenImage.ShowImage();
            m_KeyImage.ShowImage(true);
            m_Panel.m_OpenImage.Visiable();
            m_Panel.m_KeyImage.Visiable();
            (m_Mission as Mission3).m_PianoOpenImage.Visiable();
        }
        else if (!m_correctKey.StartsWith(m_myKey))
            m_myKey = string.Empty;
    }
    /// <summary>
    /// 获得密钥
    /// </summary>
    public void Btn_Getkey()
    {
        m_KeyImage.HideImage();
        m_Mission.m_Bag.GetItem(new ItemInfo("Key", m_KeySprite, ItemType.Normal));
        // Also hides the key in the small piano view.
        m_Panel.m_KeyImage.InVisiable();
    }
}
