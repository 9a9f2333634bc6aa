/*
 * Plain data for a bag item: a name, small and large sprites and a type that defaults to Normal; a
 * CSInfo converts implicitly, using its m_NewName as the item name.
 */
using UnityEngine;

public class ItemInfo
{
    /// <summary>
    /// Leaves both sprites null.
    /// </summary>
    public ItemInfo(string name,ItemType type = ItemType.Normal)
    {
        m_ItemName = name;
        m_ItemType = type;
    }
    public ItemInfo(string name, Sprite sprite, ItemType type = ItemType.Normal ,Sprite bigSprite=null)
    {
        m_ItemName = name;
        m_Sprite = sprite;
        m_ItemType = type;
        m_BigSprite = bigSprite;
    }
    public string m_ItemName;
    public Sprite m_Sprite;
    public Sprite m_BigSprite;
    public ItemType m_ItemType;
    public static implicit operator ItemInfo(CSInfo csinfo)
    {
        return new ItemInfo(csinfo.m_NewName, csinfo.m_Sprite, csinfo.m_ItemType, csinfo.m_BigSprite);
    }
}
