/*
 * Drives one bag slot: Refresh stores an item and shows its sprite, Clear empties the slot, and a
 * click on a filled slot hands it to the owning Window_Bag, which can tint it with Select or
 * UnSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagItem : MonoBehaviour
{
    public Image m_Icon;
    public Image m_Bg;
    public ItemInfo m_Info { get; private set; }
    public Window_Bag m_Bag { get; private set; }
    public void Init(Window_Bag bag)
    {
        m_Bag = bag;
    }
    public void Refresh(ItemInfo info)
    {
        m_Info = info;
        m_Icon.sprite = info.m_Sprite;
        m_Icon.gameObject.SetActive(true);
    }

    public void Clear()
    {
        m_Info = null;
        m_Icon.gameObject.SetActive(false);
    }

    public void UnSelect()
    {
        m_Bg.color = Color.white;
    }

    public void Select()
    {
        m_Bg.color = Color.red;
    }

    /// <summary>
    /// The button sound plays even for an empty slot; m_Bag must have been set by Init before a
    /// filled slot is clicked.
    /// </summary>
    public void Btn_ItemClick()
    {
        SoundManager.Instance.PlayButtonEffect();
        if (m_Info == null)
        {
            return;
        }
        m_Bag.SelectItem(this);
    }
}
