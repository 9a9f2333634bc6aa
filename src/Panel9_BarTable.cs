/*
 * Bar-table panel for mission 9: it shows one big picture by index and opens the card-flash
 * sub-level with itself as the argument.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 吧台
/// </summary>
public class Panel9_BarTable : PanelBase
{
    public Image m_BigPicImage;
    public Text m_TipText;
    public Sprite[] m_BigSprite;
    public GameObject m_MEFlashCardGo;
    public void Btn_OpenBigPic(int index)
    {
        // index must be a valid position in m_BigSprite; the picture is hidden again by the
        // callback given to UIRoot.OpenOther.
        m_BigPicImage.sprite = m_BigSprite[index];
        m_BigPicImage.gameObject.SetActive(true);
        UIRoot.Instance.OpenOther(()=>{
            m_BigPicImage.gameObject.SetActive(false);
        });
    }

    public void Btn_OpenCardFlash()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEFlashCardGo, this);
    }
}
