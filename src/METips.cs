/*
 * Puts a sprite on the linked image, sized to the sprite's native pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class METips : MissionExtendsBase
{
    public Image m_Image;
    
    public void ShowImage(Sprite Sprite)
    {
        m_Image.sprite = Sprite;
        m_Image.SetNativeSize();
    }
}
