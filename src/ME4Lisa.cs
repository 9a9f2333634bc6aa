/*
 * Magnifier view over the Lisa painting. Once the magnifier is placed from the bag, Update follows
 * the mouse every frame and moves the lens and its mask to the pointer within a fixed area. It
 * shifts the enlarged picture the opposite way, scaled, so the lens shows the matching detail.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME4Lisa : MissionExtendsBase
{
    public Image m_LisaImage;//lisa背景图
    public Image m_LisaBigImage;//放大的lisa背景图
    public Image m_MagnifierImage;//放大镜的图片
    public RectTransform m_LisaTrans;//放大后的Lisa图片的变换组件
    public RectTransform m_MaskTrans;//遮罩的变换组件
    public RectTransform m_MagnifierTrans;//放大镜的变换组件
    public RectTransform m_Magnifier;//放大镜操作的区域

    bool m_isSetMagnifier;
    Panel4_Wall m_panel;
    Canvas m_canvas;//一个canvas，用作屏幕坐标转换成本地坐标的相机
    /// <summary>
    /// Per-axis factor that turns a lens offset into the big picture's opposite offset, chosen so
    /// the lens limits land on the picture limits.
    /// </summary>
    Vector2 m_PixelRate = new Vector2(4.4312f, 3.6761f);//Lisa的移动倍率
    public override void Init(Object o)
    {
        m_panel = o as Panel4_Wall;
        // Init expects a GameObject named UIRoot carrying a Canvas; that canvas's worldCamera is
        // used for the screen-to-local conversion.
        m_canvas = GameObject.Find("UIRoot").GetComponent<Canvas>();//获取canvas，以便实现转换本地坐标
    }
    private void Update()
    {
        Vector2 anchor;
        // Nothing moves until Btn_SetMagnifier sets the flag, or while the screen point cannot be
        // projected onto m_Magnifier's plane.
        if (m_isSetMagnifier && RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Magnifier, Input.mousePosition, m_canvas.worldCamera, out anchor))
        {
            anchor.y = Mathf.Clamp(anchor.y, -136, 176);        //Y轴的限制
            anchor.x = Mathf.Clamp(anchor.x, -80, 80);        //X轴的限制
            m_MagnifierTrans.anchoredPosition = anchor;         //设置当前坐标
            m_MaskTrans.anchoredPosition = anchor;              //设置当前坐标
            // Example: a pointer at x = 80 puts the lens at 80 and the big picture at -80 * 4.4312
            // = -354.5, the X limit below; y = 176 gives -647, the Y limit.
            anchor.y = -anchor.y * m_PixelRate.y;                 //lisa的Y按倍率反向移动
            anchor.x = -anchor.x * m_PixelRate.x;                 //lisa的X按倍率反向移动
            anchor.y = Mathf.Clamp(anchor.y, -647, 647);//lisa的拖动的Y轴的限制
            anchor.x = Mathf.Clamp(anchor.x, -354.5f, 354.5f);//lisa的拖动的X轴的限制
            m_LisaTrans.anchoredPosition = anchor;
        }
    }
    public void Btn_SetMagnifier()
    {
        if (m_panel.m_Mission.m_Bag.IsSelect("Magnifier"))
        {
            m_panel.m_Mission.m_Bag.UseItem();
            m_LisaImage.raycastTarget = false;
            m_LisaBigImage.ShowImage();
            m_MagnifierImage.ShowImage();
            // Setting this flag last starts the per-frame tracking in Update.
            m_isSetMagnifier = true;
        }

    }
}
