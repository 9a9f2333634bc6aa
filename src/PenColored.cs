/*
 * Coloring pen region for ME4Paint. Pointer presses pass to the UIDETB base only while the pen
 * named by m_PenType is selected in the bag. The first Complete reports that pen's color to the
 * paint window. SetTexRender must run before painting; it reads this object's RawImage texture and
 * stores the target texture and alpha limit.
 */
using UnityEngine;

public class PenColored : UIDETB
{
    //---------------------------------------public field
    public ME4Paint m_MEPaint;
    public PenType m_PenType;

    //---------------------------------------private field
    /// <summary>
    /// 是否触发已
    /// </summary>
    private bool m_IsTriggered;
    //---------------------------------------public method
    public void SetTexRender(Texture2D tex, float maxalpha)
    {
        m_rawImage = GetComponent<UnityEngine.UI.RawImage>();
        m_regionTex = m_rawImage.texture as Texture2D;
        // Integer division: a 256×129 texture gives (128, 64).
        m_texSizeHalf = new Vector2(m_regionTex.width / 2, m_regionTex.height / 2);
        m_nowTex = tex;
        m_maxAlpha = maxalpha;
        m_isInitedTex = true;
    }

    public override void Complete()
    {
        if (!m_IsTriggered)
        {
            m_MEPaint.CompleteColor(m_PenType);
            m_IsTriggered = true;

        }

    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData data)
    {
        // The enum names double as bag item names, for example RedPen.
        if (m_MEPaint.m_Mission.m_Bag.IsSelect(m_PenType.ToString()))
        {
            base.OnPointerDown(data);
        }
    }

    public enum PenType
    {
        GreenPen = 0,
        RedPen = 1,
        PurplePen = 2,
    }
}
