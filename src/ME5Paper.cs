/*
 * Viewer for a set of paper images: picking an index shows that sprite in the big view in place of
 * the selection list, and Back restores the list.
 */
using UnityEngine;

public class ME5Paper : MissionExtendsBase
{
    //---------------------------------------public field
    public UnityEngine.UI.Image m_BigImage;
    public Sprite[] m_BigSprites;
    public GameObject m_SelectGo;
    public GameObject m_BigImageGo;

    //---------------------------------------private field

    //---------------------------------------public method
    public void Btn_Select(int index) {
        // index comes from the button's event argument and must be within m_BigSprites.
        m_BigImage.sprite = m_BigSprites[index];
        m_SelectGo.SetActive(false);
        m_BigImageGo.SetActive(true);
    }

    public void Btn_Back() {
        m_SelectGo.SetActive(true);
        m_BigImageGo.SetActive(false);
    }
}
