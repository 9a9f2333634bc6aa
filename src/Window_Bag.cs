/*
 * Manages the backpack panel, a vertical list of BagItem slots that items are placed into,
 * selected, combined, split and removed. Slots are pooled in m_items: empty slots are reused
 * before new ones are instantiated, and Sort keeps filled slots ahead of empty ones in the layout.
 * m_SelectedItem and m_lastItemSelect together drive the big-icon view. Selecting items opens that
 * view, and clicking the big icon looks up a combine or split recipe in the current mission,
 * removes the ingredients and adds the result. Once more than six items are held, the content is
 * tweened to a position computed from the item count.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// \~chinese 背包面板
/// \~english BackPack
/// </summary>
public class Window_Bag : WindowBase
{
    /// <summary>
    /// \~chinese 已选择的道具
    /// \~english Selected Item
    /// </summary>
    public BagItem m_SelectedItem { get; private set; }
    /// <summary>
    /// Every slot ever created, filled or empty; slots are never removed from this list, only
    /// cleared and possibly hidden.
    /// </summary>
    private List<BagItem> m_items = new List<BagItem>();
    public Image m_BigIcon;
    public ScrollRect m_ScroolRect;
    public RectTransform m_VerticalTrans;
    public GameObject m_BigGo;
    public GameObject m_BagItemPrefab;
    private VerticalLayoutGroup m_VerticalLayout;
    private int m_ItemSpacing;
    /// <summary>
    /// Number of filled slots: GetItem raises it, RemoveItem lowers it and Clear resets it to zero.
    /// It decides when the list scrolls.
    /// </summary>
    private int m_ItemCount { get; set; }
    private const int VisibleItemCount = 6;//显示道具的个数
    /// <summary>
    /// OpenBig resets this field, so code that wants to remember a first item must assign it after
    /// calling OpenBig.
    /// </summary>
    private BagItem m_lastItemSelect;//上一个选择的物品（用于组合拆解）
    private GameObject m_AnimGo;//组合物体的实例

    public override void Init(WindowManager manager, WindowName name)
    {
        base.Init(manager, name);
        // Six empty slots are created up front to fill the visible area; any further slots come
        // from AddItem inside GetItem.
        for (int i = 0; i < VisibleItemCount; i++)
        {
            AddItem();
        }
        m_VerticalLayout = m_VerticalTrans.GetComponent<VerticalLayoutGroup>();
        // Row pitch is the slot height plus the layout spacing, e.g. a 100-high slot with spacing
        // 10 gives 110.
        m_ItemSpacing = (int)((m_BagItemPrefab.transform as RectTransform).sizeDelta.y + m_VerticalLayout.spacing);//获取子物体纵向间隙
    }

    /// <summary>
    /// Updates the selection after a click on a slot and opens the view that matches the item's
    /// type. The rules differ depending on whether something is already selected.
    /// </summary>
    public void SelectItem(BagItem Item)
    {
        ItemInfo itemInfo = Item.m_Info;
        MEInfo meinfo;
        if (m_SelectedItem == null)//如果无选中道具
        {
            // With nothing selected, a combine or split item opens the big view only if it has a
            // big sprite, and is remembered as the first item of a possible pair. Normal items are
            // simply selected.
            if (itemInfo.m_ItemType == ItemType.Combi || itemInfo.m_ItemType == ItemType.Split)//如果此道具为组合或拆解道具
            {
                if (itemInfo.m_BigSprite != null)
                {
                    OpenBig(itemInfo);
                    m_lastItemSelect = Item;
                }
            }
            else if (itemInfo.m_ItemType == ItemType.Tip)//如果为框架道具
            {
                OpenBig(itemInfo);
            }
            else if (itemInfo.m_ItemType == ItemType.MissionExtension)
            {
                OpenMissionExtends(Item.m_Info);
            }
        }
        else//如果已有选中道具，选中第二件道具
        {
            // A second click always deselects the previous slot first; the new slot is selected at
            // the end unless it is the same one.
            m_SelectedItem.UnSelect();
            if (m_SelectedItem == Item)//如果再次选中同一个道具
            {
                // Toggling the same item off closes the big view if it is showing, otherwise
                // closes its mission extension when one exists for it. Either way nothing stays
                // selected.
                if (m_BigGo.activeInHierarchy)
                {
                    Btn_CloseBig();
                }
                else if (m_SelectedItem.m_Info.m_ItemType == ItemType.MissionExtension && GetMEInfo(out meinfo, itemInfo))
                {
                    UIRoot.Instance.CloseME();
                }
                m_SelectedItem = null;
                return;
            }
            // With another item already selected, a tip or split item just shows its own big
            // sprite, and OpenBig drops any remembered pair.
            if (itemInfo.m_ItemType == ItemType.Tip)
            {
                OpenBig(itemInfo);
            }
            else if (itemInfo.m_ItemType == ItemType.Split)
            {
                OpenBig(itemInfo);
            }
            else if (itemInfo.m_ItemType == ItemType.Combi)
            {
                // Setting m_lastItemSelect after OpenBig (which clears it) to the item picked before
                // lets the big-icon click combine this item with it.
                if (itemInfo.m_BigSprite != null)
                {
                    OpenBig(itemInfo);
                    m_lastItemSelect = m_SelectedItem;
                }
            }
            else if (itemInfo.m_ItemType == ItemType.MissionExtension)
            {
                OpenMissionExtends(itemInfo);
            }
            else if (m_BigGo.activeInHierarchy)
            {
                Btn_CloseBig();
            }
        }
        m_SelectedItem = Item;
        m_SelectedItem.Select();
    }

    /// <summary>
    /// \~chinese 得到道具
    /// \~english Get Item
    /// </summary>
    /// <param name="info"></param>
    public BagItem GetItem(ItemInfo info)
    {
        // Places info into a slot and returns that slot. A visible empty slot is preferred, then a
        // hidden empty one, and only then is a new slot instantiated.
        SoundManager.Instance.PlayGetItem();
        m_ItemCount++;
        BagItem item = m_items.Find(a => a.m_Info == null && a.gameObject.activeInHierarchy);
        if (item == null)
        {
            item = m_items.Find(a => a.m_Info == null);
        }
        if (item == null)
        {
            item = AddItem();
        }
        item.Refresh(info);
        // Moves empty slots behind the filled ones once the new item is placed.
        Sort();
        // From the seventh item on, the slot is made visible, since RemoveItem may have hidden it,
        // and the content is scrolled.
        if (m_ItemCount > VisibleItemCount)
        {
            item.gameObject.SetActive(true);

            // Example: pitch 110, 7 items, top padding 10, sizeDelta.y 700 and spacing 10 give 770
            // + 10 − 700 − 10 = 70.
            int height = (int)(m_ItemSpacing * m_ItemCount + m_VerticalLayout.padding.top - m_VerticalTrans.sizeDelta.y - m_VerticalLayout.spacing);//此次滑动锚点
            // Killing the running tween first keeps two scroll tweens from competing when items
            // arrive in quick succession.
            m_VerticalTrans.DOKill();
            m_VerticalTrans.DOAnchorPosY(height, 0.1f);
        }

        return item;
    }
    /// <summary>
    /// \~chinese 使用道具
    /// \~english Use Item
    /// </summary>
    /// <param name="isDestroy">{en:Destroy the Item}{cn:销毁道具}</param>
    public void UseItem(bool isDestroy = false)
    {
        // Requires a selected item. With isDestroy the item's slot is emptied and the list is
        // resorted; otherwise only the selection is dropped.
        m_SelectedItem.UnSelect();
        if (isDestroy)
        {
            RemoveItem(m_SelectedItem);
            Sort();
        }
        m_SelectedItem = null;
    }

    /// <summary>
    /// \~chinese 当前道具选中状态
    /// \~english Current Item Is Be Selected=true
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool IsSelect(string name)
    {
        // Compares by item name, so any selected item with that name matches.
        if (m_SelectedItem != null)
        {
            if (m_SelectedItem.m_Info.m_ItemName.Equals(name))
                return true;
        }
        return false;
    }

    /// <summary>
    /// \~chinese (out)道具对象 (return)背包中是否存在此名字的道具
    /// \~english (out) Item (return) Is There An Item Own This Name
    /// </summary>
    /// <param name="name"></param>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool HasItem(string name, out BagItem item)
    {
        // Returns the first filled slot whose item name equals name; empty slots are skipped
        // because their m_Info is null.
        item = m_items.Find(a => a.m_Info != null && a.m_Info.m_ItemName.Equals(name));
        return item != null;
    }

    /// <summary>
    /// \~chinese 删除道具
    /// \~english Delete Item
    /// </summary>
    /// <param name="item"></param>
    public void DeleteItem(BagItem item)
    {
        // Works on any slot, selected or not; the selection is cleared only when it is the deleted
        // slot.
        item.UnSelect();
        RemoveItem(item);
        if (m_SelectedItem == item)
        {
            m_SelectedItem = null;
        }
        Sort();
    }

    /// <summary>
    /// \~chinese 背包整理
    /// \~english Sort
    /// </summary>
    public void Sort()
    {
        // Walks the slots in list order and moves each empty one to the end of the sibling order.
        // Filled slots keep their relative order at the top, and the empty ones follow.
        for (int i = 0; i < m_items.Count; i++)
        {
            if (m_items[i].m_Info == null)
            {
                m_items[i].transform.SetAsLastSibling();
            }
        }
    }

    /// <summary>
    /// \~chinese 清空道具
    /// \~english Clear
    /// </summary>
    public void Clear()
    {
        // Btn_CloseBig already clears both selection fields before the slots are emptied.
        Btn_CloseBig();
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        // Only filled slots are cleared; every slot stays in m_items for reuse.
        for (int i = 0; i < m_items.Count; i++)
        {
            if (m_items[i].m_Info != null)
            {
                m_items[i].Clear();
            }
        }
        m_ItemCount = 0;
    }

    /// <summary>
    /// \~chinese 任务扩展关闭之后自动执行此方法 设置选中状态为未选中
    /// \~english If MissionExtension Panel Is Close On this Automatical Execution  Change Item State To Unselect
    /// </summary>
    /// <param name="ItemName"></param>
    public void MEClose(string ItemName)
    {
        // Drops the selection only when the closed extension belongs to the currently selected
        // item, matched by name.
        if (m_SelectedItem != null)
        {
            if (m_SelectedItem.m_Info.m_ItemType == ItemType.MissionExtension)
            {
                if (ItemName.Equals(m_SelectedItem.m_Info.m_ItemName))
                {
                    m_SelectedItem.UnSelect();
                    m_SelectedItem = null;
                }
            }
        }
    }

    public override void Close()
    {
        // Emptying the bag before the base close means a reopened bag starts empty.
        Clear();
        base.Close();
    }

    private void OpenMissionExtends(ItemInfo info)
    {
        MEInfo meinfo;
        if (!GetMEInfo(out meinfo, info))
        {
            return;
        }
        MissionExtendsBase me;
        // If the extension's info names a parent and that parent extension is found, the extension
        // opens under it. Otherwise, or without a parent name, it opens under the current mission.
        if (!string.IsNullOrEmpty(meinfo.m_Parent) && UIRoot.Instance.GetMissionExtends<MissionExtendsBase>(meinfo.m_Parent, out me))
        {
            UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(meinfo.m_MEGo, me, true, info.m_ItemName);
        }
        else
        {
            UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(meinfo.m_MEGo, MissionManager.Instance.m_MissionNow, true, info.m_ItemName);
        }
    }
    private BagItem AddItem()
    {
        Transform trans = Instantiate(m_BagItemPrefab).transform;
        // Passing false keeps the prefab's local layout values instead of its world position.
        trans.SetParent(m_VerticalTrans, false);
        BagItem item = trans.GetComponent<BagItem>();
        item.Init(this);
        m_items.Add(item);
        return item;
    }

    private void RemoveItem(BagItem item)
    {
        m_ItemCount--;
        item.Clear();
        // The count was already reduced, so this branch runs only when more than six items were
        // held before this removal; it hides the slot and scrolls back one row.
        if (m_ItemCount >= VisibleItemCount)
        {
            item.gameObject.SetActive(false);
            int height = (int)(m_ItemSpacing * m_ItemCount + m_VerticalLayout.padding.top - m_VerticalTrans.sizeDelta.y - m_VerticalLayout.spacing);
            m_VerticalTrans.DOKill();
            m_VerticalTrans.DOAnchorPosY(height, 0.1f);
        }
    }

    private void OpenBig(ItemInfo info)
    {
        // Any running combine animation is removed and the icon is made opaque again, because
        // Btn_BigIconClick turns it transparent while an animation plays.
        if (m_AnimGo != null)
        {
            Destroy(m_AnimGo);
        }
        m_BigIcon.color = Color.white;
        m_lastItemSelect = null;
        m_BigIcon.sprite = info.m_BigSprite;
        m_BigIcon.SetNativeSize();
        m_BigGo.SetActive(true);
    }

    /// <summary>
    /// Linear search of the current mission's extension list by item name. The first match wins; a
    /// miss logs a warning and returns false.
    /// </summary>
    private bool GetMEInfo(out MEInfo meinfo, ItemInfo info)
    {
        meinfo = null;
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        for (int i = 0; i < mission.m_MEinfos.Length; i++)
        {
            if (mission.m_MEinfos[i].m_Name.Equals(info.m_ItemName))
            {
                meinfo = mission.m_MEinfos[i];
                break;
            }
        }
        if (meinfo != null)
        {
            return true;
        }
        Debug.LogWarning("不存在任务扩展预制体：" + info.m_ItemName);
        return false;
    }
    /// <summary>
    /// Finds the recipe for the current selection. A combine matches when the two names fit
    /// m_OldName and m_PartName in either order, and a split matches on m_OldName alone. The
    /// combine path reads m_lastItemSelect, so that field must be set first.
    /// </summary>
    private bool GetCSInfo(out CSInfo csinfo)
    {
        csinfo = null;
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        if (m_SelectedItem.m_Info.m_ItemType == ItemType.Combi)
        {
            for (int i = 0; i < mission.m_CombiInfos.Length; i++)
            {
                if ((mission.m_CombiInfos[i].m_OldName.Equals(m_lastItemSelect.m_Info.m_ItemName) && mission.m_CombiInfos[i].m_PartName.Equals(m_SelectedItem.m_Info.m_ItemName)) || (mission.m_CombiInfos[i].m_PartName.Equals(m_lastItemSelect.m_Info.m_ItemName) && mission.m_CombiInfos[i].m_OldName.Equals(m_SelectedItem.m_Info.m_ItemName)))
                {
                    csinfo = mission.m_CombiInfos[i];
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < mission.m_SplitInfos.Length; i++)
            {
                if (mission.m_SplitInfos[i].m_OldName.Equals(m_SelectedItem.m_Info.m_ItemName))
                {
                    csinfo = mission.m_SplitInfos[i];
                    break;
                }
            }
        }
        if (csinfo != null)
        {
            return true;
        }
        Debug.LogWarning("不存在组合／拆解道具：" + m_SelectedItem.m_Info.m_ItemName);
        return false;

    }

    #region Button event
    public void Btn_BigIconClick()
    {
        // Tip items have no recipe, so clicking their big image does nothing.
        if (m_SelectedItem.m_Info.m_ItemType == ItemType.Tip)
            return;
        // For a split, or a combine with no earlier item, the selected item stands in as both
        // ingredients.
        if (m_lastItemSelect == null)
        {
            m_lastItemSelect = m_SelectedItem;
        }
        CSInfo info;
        if (!GetCSInfo(out info))
        {
            return;
        }
        if (info.m_AnimGo == null)//如果无动画则显示大图图片
        {
            m_BigIcon.sprite = info.m_BigSprite;
            m_BigIcon.SetNativeSize();
        }
        else//播放动画
        {
            // While an animation plays, the icon is fully transparent and the animation instance
            // is parented to this window; OpenBig and Btn_CloseBig destroy it later.
            m_BigIcon.color = Color.clear;
            if (m_AnimGo != null)
            {
                Destroy(m_AnimGo);
            }
            m_AnimGo = Instantiate(info.m_AnimGo);
            m_AnimGo.transform.SetParent(transform, false);
        }
        // Ingredients are removed before the result is added, so GetItem can reuse a freed slot; a
        // single-item recipe is removed once. E.g. combining two of four items: the count goes 4 →
        // 3 → 2, then the result brings it to 3.
        if (m_SelectedItem != m_lastItemSelect)
        {
            RemoveItem(m_lastItemSelect);
        }
        RemoveItem(m_SelectedItem);
        // The matched recipe info becomes the new item's info, and the new slot becomes the
        // selection.
        BagItem item = GetItem(info);
        Sort();
        // Unselects the old slot, which RemoveItem has already emptied.
        m_SelectedItem.UnSelect();
        m_lastItemSelect = null;
        m_SelectedItem = item;
        item.Select();
    }

    public void Btn_CloseBig()
    {
        if (m_AnimGo != null)
        {
            Destroy(m_AnimGo);
        }
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        // Resets both selection fields so the next click starts a fresh selection.
        m_SelectedItem = m_lastItemSelect = null;
        m_BigIcon.sprite = null;
        m_BigGo.SetActive(false);
    }
    #endregion
}
