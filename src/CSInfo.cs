/*
 * Holds three name strings, an item type, two sprites and an animation object, serializable for
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class CSInfo
{
    public string m_OldName;
    public string m_PartName;
    public string m_NewName;
    public ItemType m_ItemType;
    public Sprite m_Sprite;
    public Sprite m_BigSprite;
    public GameObject m_AnimGo;
}
