/*
 * Panel that, at Start, caches the RectTransform of each line image into m_LindesTrans, index for
 * index, for other code to use without looking up components.
 */
using UnityEngine;

public class Panel_Morden : PanelBase {

    [HideInInspector]
    public UnityEngine.RectTransform[] m_LindesTrans;

    public UnityEngine.RectTransform[] m_ContentTrans;
    
    public UnityEngine.UI.Image[] m_LindesImages;

    //---------------------------------------public method
    void Start()
    {
        //组件初始化
        m_LindesTrans = new UnityEngine.RectTransform[m_LindesImages.Length];
        for (int i = 0; i < m_LindesImages.Length; i++)
        {
            m_LindesTrans[i] = m_LindesImages[i].rectTransform;
        }
    }
}
