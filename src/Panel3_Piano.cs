/*
 * Piano close-up holding the open and key images that Panel3_PianoBig reveals and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel3_Piano : PanelBase
{
    public Image m_OpenImage;//开启的图片
    public Image m_KeyImage;//显示出密钥的图
}
