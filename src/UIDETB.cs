/*
 * Lets the player scratch off or paint in a RawImage's texture by dragging. A working copy of the
 * source texture is stamped pixel by pixel under the pointer and pushed to the material's _RendTex
 * slot. Start picks the brush shape and pixel operation, then InitTex fills the copy with the
 * opposite state and sums the source alpha. Pointer down stamps once, Update stamps the current
 * and midpoint positions while pressed, and pointer up measures the copy's total alpha against
 * that sum to decide whether Complete runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 拖动擦除
/// </summary>
public class UIDETB : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    #region 枚举

    /// <summary>
    /// 绘制的形状
    /// </summary>
    public enum DrawShape : int
    {
        Diamond = 0,//菱形
        Circle = 1, //圆形
    }

    /// <summary>
    /// 绘制的类型
    /// </summary>
    public enum DrawType : int
    {
        Eraser=0,   //擦除
        Draw=1,     //绘制
    }

    #endregion

    #region 委托

    protected delegate void DrawShapeDelegate(Vector2 position);
    protected delegate void DrawTypeDelegate(ref int x,ref int y);

    #endregion

    #region 变量

    //画/擦的形状
    public DrawShape m_DrawShape = DrawShape.Diamond;

    //画/擦的类型
    public DrawType m_DrawType;

    protected RawImage m_rawImage = null;

    protected RectTransform m_trans = null;

    protected Canvas m_canvas = null;

    //笔刷大小
    public int m_BrushScale = 40;

    /// <summary>
    /// 擦除/绘制的面积比例达到后通关（为了玩家更舒服建议设为0.99f）
    /// </summary>
    public float m_CompleteRate = 0.99f;

    /// <summary>
    /// 是否在绘画
    /// </summary>
    protected bool m_isEnter = false;

    //笔刷半径
    protected int m_radius = 0;

    //笔刷半径的一半
    protected int m_halfRadius = 0;

    //笔刷半径的平方数
    protected int m_sqrRadius = 0;

    /// <summary>
    /// 比率
    /// </summary>
    protected Vector2 m_Ratio = Vector2.zero;

    /// <summary>
    /// 材质一半的大小
    /// </summary>
    protected Vector2 m_texSizeHalf = Vector2.zero;

    //起始点
    protected Vector2 m_startPos = Vector2.zero;

    //结束点
    protected Vector2 m_endPos = Vector2.zero;

    /// <summary>
    /// 画布
    /// </summary>
    public Texture2D m_nowTex { get; protected set; }

    protected bool m_isInitedTex = false;

    /// <summary>
    /// 原始贴图
    /// </summary>
    public Texture2D m_regionTex { get; protected set; }

    protected DrawShapeDelegate m_DrawShapeMethod = null;

    protected DrawTypeDelegate m_DrawTypeMethod = null;
    
    public float m_maxAlpha { get; protected set; }

    #endregion

    #region 方法

    public virtual void Complete()
    {

    }

    /// <summary>
    /// Reads Input.mousePosition rather than the event position and converts it into the rect's
    /// local space. The stamp happens only if that conversion succeeds, but drawing mode starts
    /// regardless.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData data)
    {
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans,
            Input.mousePosition, m_canvas.worldCamera, out m_startPos))
        {
            m_DrawShapeMethod(m_startPos);
        }
        m_isEnter = true;
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        m_isEnter = false;
        float alpha = 0;
        for (int i = 0; i < m_nowTex.width; i++)
        {
            for (int j = 0; j < m_nowTex.height; j++)
            {
                alpha += m_nowTex.GetPixel(i, j).a;
            }
        }
        //绘制
        if (m_DrawType == DrawType.Draw)
        {
            if (alpha / m_maxAlpha > m_CompleteRate)
            {
                Complete();
            }
        }
        //擦除
        else
        {
            if (alpha / m_maxAlpha < 1-m_CompleteRate)
            {
                Complete();
            }
        }
    }

    public void Start()
    {
        //因为笔刷大小需要/2，记录下/2的数值防止重复计算
        m_radius = m_BrushScale / 2;
        m_halfRadius = m_radius / 2;
        m_sqrRadius = m_radius * m_radius;
        m_trans = transform as RectTransform;
        // Requires a GameObject named UIRoot carrying a Canvas; its worldCamera is used for every
        // screen-to-local conversion.
        m_canvas = GameObject.Find("UIRoot").GetComponent<Canvas>();

        switch (m_DrawShape)
        {
            case DrawShape.Diamond:
                m_DrawShapeMethod = DrawDiamond;
                break;
            case DrawShape.Circle:
                m_DrawShapeMethod = DrawCircle;
                break;

            //默认是菱形
            default:
                m_DrawShapeMethod = DrawDiamond;
                break;
        }
        if (m_DrawType == DrawType.Draw)
        {
            m_DrawTypeMethod = Draw;
        }
        else
        {
            m_DrawTypeMethod = Eraser;
        }
        // InitTex must run before the ratio is set, because the ratio reads the source texture.
        // The ratio maps local UI units to texture pixels, so a 512-pixel texture on a 256-unit
        // rect gives 2.
        InitTex();
        m_Ratio = new Vector2(m_regionTex.width / m_trans.sizeDelta.x,
            m_regionTex.height / m_trans.sizeDelta.y);
    }

    public void InitTex()
    {
        // Keeps repeated calls from rebuilding the copy or adding to m_maxAlpha again.
        if (m_isInitedTex)
        {
            return;
        }
        m_rawImage = GetComponent<RawImage>();
        // The RawImage texture must be a Texture2D with readable pixels, since GetPixel is called
        // on it.
        m_regionTex = m_rawImage.texture as Texture2D;
        m_texSizeHalf = new Vector2(m_regionTex.width / 2, m_regionTex.height / 2);
        m_nowTex = new Texture2D(m_regionTex.width, m_regionTex.height,
            m_regionTex.format, true);
        DrawTypeDelegate method;
        // Fills the copy with the opposite of the brush operation: erasing starts from a full copy
        // of the source, and drawing starts from a clear texture.
        if (m_DrawType == DrawType.Eraser)
        {
            method = Draw;
        }
        else
        {
            method = Eraser;
        }
        for (int x = 0; x < m_regionTex.width; x++)
        {
            for (int y = 0; y < m_regionTex.height; y++)
            {
                // m_maxAlpha totals the source alpha and serves as the 100% reference when the
                // pointer is released.
                m_maxAlpha+= m_regionTex.GetPixel(x, y).a;
                method(ref x, ref y);
            }
        }
        m_nowTex.Apply();
        m_rawImage.material.SetTexture("_RendTex", m_nowTex);
        m_isInitedTex = true;
    }

    protected void Update()
    {
        if (m_isEnter)
        {
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans,
                Input.mousePosition, m_canvas.worldCamera, out m_endPos))
            {
                //绘制结束点
                m_DrawShapeMethod(m_endPos);
                // Stamping the midpoint as well covers gaps left when the pointer moves farther
                // than a brush width between frames.
                Vector2 midPos = (m_startPos + m_endPos) / 2;
                //补齐中间断点
                m_DrawShapeMethod(midPos);
            }
            // The current point becomes the next frame's start, so each midpoint lies on the
            // segment just travelled.
            m_startPos = m_endPos;
        }
    }
    #endregion


    #region 绘画的方法

    //绘画圆点
    private void DrawCircle(Vector2 position)
    {
        // Converts a local position to a pixel by scaling with m_Ratio and offsetting by half the
        // texture, treating local zero as the texture centre; at ratio 2 on 512×512, (10,−5) maps
        // to (276,246).
        int pX = (int)(position.x * m_Ratio.x + m_texSizeHalf.x);
        int pY = (int)(position.y * m_Ratio.y + m_texSizeHalf.y);
        for (int x = -m_radius; x <= m_radius; x++)
        {
            int nPx = pX + x;
            // Columns only grow, so once past the right edge none remain; columns left of zero are
            // skipped.
            if (nPx >= m_nowTex.width)
            {
                break;
            }
            if (nPx < 0)
            {
                continue;
            }
            for (int y = -m_radius; y <= m_radius; y++)
            {
                if (x * x + y * y > m_sqrRadius)
                {
                    continue;
                }
                int nPy = pY + y;
                if (nPy >= m_nowTex.height)
                {
                    break;
                }
                if (nPy < 0)
                {
                    continue;
                }
                m_DrawTypeMethod(ref nPx, ref nPy);
            }
        }
        m_nowTex.Apply();
        m_rawImage.material.SetTexture("_RendTex", m_nowTex);
    }

    //绘画菱形
    private void DrawDiamond(Vector2 position)
    {
        int pX = (int)(position.x * m_Ratio.x + m_texSizeHalf.x);
        int pY = (int)(position.y * m_Ratio.y + m_texSizeHalf.y);
        // Covers the full square of side 2×radius+1 around the centre, with no distance test.
        for (int x = pX - m_radius; x <= pX + m_radius; x++)
        {
            for (int y = pY - m_radius; y <= pY + m_radius; y++)
            {
                // Past the right or top edge the inner loop ends for that column; negative
                // coordinates are skipped.
                if (x >= m_nowTex.width || y >= m_nowTex.height)
                {
                    break;
                }
                if (x < 0 || y < 0)
                {
                    continue;
                }
                m_DrawTypeMethod(ref x, ref y);
            }
        }
        m_nowTex.Apply();
        m_rawImage.material.SetTexture("_RendTex", m_nowTex);
    }

    //显示图片
    private void Draw(ref int x, ref int y)
    {
        Color color = m_regionTex.GetPixel(x, y);
        m_nowTex.SetPixel(x, y, color);
    }

    //擦除图片
    private void Eraser(ref int x, ref int y)
    {
        m_nowTex.SetPixel(x, y, Color.clear);
    }
    #endregion
}
