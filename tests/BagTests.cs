/*
 * Tests for the bag, panels, mission extensions and on-screen feedback, run in a Mission1 opened
 * after StartGame. Each test builds items from blank sprites, or views from marked prefabs, and
 * calls the button handlers a click would reach. It then checks the visible state: a red
 * background for a selected item, which objects are active, sibling order, sizes and the last
 * lines of Engine.Logs. Timed effects such as scrolling, the click effect, the spinner and the tip
 * are run forward with Engine.Advance or Engine.Step, so their values can be read at fixed times.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The bag, panels and extensions, and the click, loading and tip feedback, in a started Mission1.</summary>
public class BagTests : GameTest
{
    /// <summary>An extension that keeps what it was opened for.</summary>
    class View : MissionExtendsBase { public Object m_For; public override void Init(Object o) { m_For = o; } }

    /// <summary>
    /// The view is marked as an asset so the extension calls receive it as a prefab. An open view
    /// can then be told apart from this template.
    /// </summary>
    static GameObject ViewPrefab(string name)
    {
        GameObject go = Engine.Build<View>(name).gameObject;
        Engine.MarkAsset(go.transform);
        return go;
    }
    /// <summary>
    /// Each item gets an 8×8 icon named after it. With big left true, it also gets a 40×30 big
    /// picture named name + "Big"; with big false the big picture is null, which the combine test
    /// uses to see which picture the big icon falls back to.
    /// </summary>
    static ItemInfo Item(string name, ItemType type = ItemType.Normal, bool big = true)
    {
        return new ItemInfo(name, Engine.BlankSprite(name, 8, 8), type, big ? Engine.BlankSprite(name + "Big", 40, 30) : null);
    }
    static Mission1 Start1() { StartGame(); return OpenMission<Mission1>(MissionName.Mission1); }
    /// <summary>
    /// Selection is read only through the slot background turning red.
    /// </summary>
    static bool Red(BagItem i) { return i.m_Bg.color == Color.red; }

    [Fact]
    public void PlayerPicksUpSelectsUsesAndLosesItems()
    {
        Window_Bag bag = Start1().m_Bag;
        BagItem key = bag.GetItem(Item("Key")), found;
        // Picking up an item should leave "GetItem" as the latest one-shot sound on the effect
        // source.
        Assert.Equal("GetItem", SoundManager.Instance.m_ASEffect.PlayedOnce[^1].name);
        Assert.True(key.m_Icon.gameObject.activeSelf && key.m_Icon.sprite.name == "Key");
        // The first click selects the item and the second deselects it. The third click selects it
        // again, so that UseItem has something to act on.
        key.Btn_ItemClick();
        Assert.True(Red(key) && bag.IsSelect("Key"));
        key.Btn_ItemClick();
        Assert.False(Red(key) || bag.IsSelect("Key"));
        key.Btn_ItemClick();
        // UseItem with no argument clears the selection and keeps the item in its slot.
        bag.UseItem();
        Assert.True(!Red(key) && bag.m_SelectedItem == null && bag.HasItem("Key", out found) && found == key);
        key.Btn_ItemClick();
        // UseItem(true) removes the used item: its slot loses the name, the icon and the red
        // background.
        bag.UseItem(true);
        Assert.False(bag.HasItem("Key", out found) || key.m_Icon.gameObject.activeSelf || Red(key));
        BagItem pen = bag.GetItem(Item("Pen"));
        Assert.Same(key, pen); // the emptied slot is reused
        pen.Btn_ItemClick();
        // DeleteItem on the selected item also clears the bag's selection.
        bag.DeleteItem(pen);
        Assert.False(bag.HasItem("Pen", out found) || Red(pen) || bag.m_SelectedItem != null);
        pen.Btn_ItemClick(); // an empty slot is ignored
        Assert.Null(bag.m_SelectedItem);
        bag.GetItem(Item("Cup")).Btn_ItemClick();
        // Closing the mission is expected to empty the bag and drop any selection in it.
        MissionManager.Instance.CloseMissionNow();
        Assert.False(bag.HasItem("Cup", out found) || bag.IsSelect("Cup"));
    }

    [Fact]
    public void ASeventhItemScrollsTheListToShowIt()
    {
        Window_Bag bag = Start1().m_Bag;
        // Six items fill the view without scrolling; the seventh is the first that should move the
        // list.
        for (int i = 0; i < 6; i++) { bag.GetItem(Item("I" + i)); }
        BagItem last = bag.GetItem(Item("I6"));
        // The scroll is animated, so 0.2 s are run before its position is read.
        Engine.Advance(0.2f);
        Assert.Equal(100f, bag.m_VerticalTrans.anchoredPosition.y); // 7 rows of 110 - 10 spacing - the 660 view
        Assert.Equal(6, last.transform.GetSiblingIndex());
        bag.DeleteItem(last);
        Engine.Advance(0.2f);
        // With six rows the content is 6 × 110 − 10 = 650, which is 10 short of the 660 view, so
        // the list settles at −10.
        Assert.Equal(-10f, bag.m_VerticalTrans.anchoredPosition.y); // back one row
    }

    [Fact]
    public void ATipItemShowsItsBigPictureUntilPickedAgain()
    {
        Window_Bag bag = Start1().m_Bag;
        // A Tip item does not combine; selecting it shows its big picture.
        BagItem note = bag.GetItem(Item("Note", ItemType.Tip));
        note.Btn_ItemClick();
        bag.Btn_BigIconClick(); // a tip combines with nothing
        Assert.True(bag.m_BigGo.activeSelf && bag.m_BigIcon.sprite.name == "NoteBig");
        // The big icon takes the 40×30 size of the tip's big sprite.
        Assert.Equal(new Vector2(40, 30), bag.m_BigIcon.rectTransform.sizeDelta);
        // Picking the tip a second time both hides the big picture and deselects the tip.
        note.Btn_ItemClick();
        Assert.False(bag.m_BigGo.activeSelf || Red(note));
    }

    [Theory]
    [InlineData("Stick", "Hook", true, true)]
    [InlineData("Hook", "Stick", true, false)]
    [InlineData("Stick", "Hook", false, true)]
    public void TwoCombiItemsCombineInEitherOrderWithOrWithoutBigPictures(string first, string second, bool firstBig, bool secondBig)
    {
        Mission1 m = Start1();
        Window_Bag bag = m.m_Bag;
        // The only combine rule is Stick + Hook → Rod. The test data swap the order of the two
        // picks and which of them lacks a big picture.
        m.m_CombiInfos = new[] { new CSInfo { m_OldName = "Stick", m_PartName = "Hook", m_NewName = "Rod", m_Sprite = Engine.BlankSprite("Rod", 8, 8), m_BigSprite = Engine.BlankSprite("RodBig", 50, 20) } };
        BagItem a = bag.GetItem(Item(first, ItemType.Combi, firstBig)), b = bag.GetItem(Item(second, ItemType.Combi, secondBig)), rod;
        a.Btn_ItemClick();
        b.Btn_ItemClick();
        // The second pick holds the selection. The big icon shows the second item's big sprite
        // when it has one, else the first's: in the second case, Stick has none, so HookBig is
        // shown.
        Assert.True(Red(b) && !Red(a) && bag.m_BigIcon.sprite.name == (secondBig ? second : first) + "Big");
        // Clicking the big icon applies the rule. Both parts leave the bag, and Rod arrives
        // selected, with its 50×20 big sprite sizing the icon.
        bag.Btn_BigIconClick();
        Assert.True(bag.HasItem("Rod", out rod) && Red(rod) && bag.IsSelect("Rod") && rod.m_Icon.sprite.name == "Rod");
        Assert.False(bag.HasItem(first, out a) || bag.HasItem(second, out b));
        Assert.Equal(new Vector2(50, 20), bag.m_BigIcon.rectTransform.sizeDelta);
    }

    [Fact]
    public void ASplitItemSplitsOnlyByItsRulePlayingItsAnimation()
    {
        Mission1 m = Start1();
        Window_Bag bag = m.m_Bag;
        BagItem box = bag.GetItem(Item("Box", ItemType.Split)), key;
        box.Btn_ItemClick();
        // No split rule exists yet, so a warning is logged and the box stays in the bag, still
        // selected.
        bag.Btn_BigIconClick();
        Assert.Contains("Warning: 不存在组合／拆解道具：Box", Engine.Logs);
        Assert.True(Red(box) && bag.HasItem("Box", out box));
        GameObject anim = new GameObject("Opening");
        Engine.MarkAsset(anim.transform);
        // The rule names an animation prefab. Applying it should put a clone of that prefab under
        // the bag, beside the new Key.
        m.m_SplitInfos = new[] { new CSInfo { m_OldName = "Box", m_NewName = "Key", m_AnimGo = anim } };
        bag.Btn_BigIconClick();
        Assert.True(bag.HasItem("Key", out key) && Red(key) && !bag.HasItem("Box", out box));
        // The big icon is set to Color.clear so the animation shows in its place.
        Assert.True(bag.m_BigIcon.color == Color.clear && bag.transform.Find("Opening(Clone)") != null);
        bag.Btn_CloseBig();
        // Closing the big view destroys the clone, and Destroy takes effect at the end of the
        // frame. One Step is needed before the clone disappears from Find.
        Engine.Step();
        Assert.False(bag.transform.Find("Opening(Clone)") != null || bag.m_BigGo.activeSelf || Red(key));
    }

    [Fact]
    public void AMissionExtensionItemOpensItsViewUnderAnOpenParentAndClosingItDeselects()
    {
        Mission1 m = Start1();
        Window_Bag bag = m.m_Bag;
        // Note's view names MapView as its parent, so Note's view can open only under an open map
        // view.
        m.m_MEinfos = new[] { new MEInfo { m_Name = "Map", m_MEGo = ViewPrefab("MapView") }, new MEInfo { m_Name = "Note", m_Parent = "MapView", m_MEGo = ViewPrefab("NoteView") } };
        BagItem map = bag.GetItem(Item("Map", ItemType.MissionExtension)), note = bag.GetItem(Item("Note", ItemType.MissionExtension));
        View mapView, noteView;
        map.Btn_ItemClick();
        // Views are looked up by prefab name. Init should receive the mission when the view has no
        // parent view.
        Assert.True(UIRoot.Instance.GetMissionExtends("MapView", out mapView) && mapView.gameObject.activeSelf && mapView.m_For == m);
        Assert.True(mapView.m_IsBagItem && mapView.m_BagItemName == "Map" && UIRoot.Instance.m_MECloseGo.activeSelf);
        map.Btn_ItemClick(); // picked again: its view closes
        Assert.False(mapView.gameObject.activeSelf || Red(map) || UIRoot.Instance.m_MECloseGo.activeSelf);
        map.Btn_ItemClick();
        note.Btn_ItemClick();
        // With MapView open, NoteView's Init receives the map view instead of the mission.
        Assert.True(UIRoot.Instance.GetMissionExtends("NoteView", out noteView) && noteView.m_For == mapView);
        Assert.True(Red(note) && !Red(map));
        // The close button shuts only the latest view and deselects its item; the map view and the
        // close button stay.
        UIRoot.Instance.Btn_MissionExtendsClose();
        Assert.False(noteView.gameObject.activeSelf || Red(note) || bag.IsSelect("Note"));
        Assert.True(mapView.gameObject.activeSelf && UIRoot.Instance.m_MECloseGo.activeSelf);
        BagItem loose = bag.GetItem(Item("Loose", ItemType.MissionExtension));
        int views = UIRoot.Instance.m_MissionExtendsPanel.childCount;
        loose.Btn_ItemClick(); // this mission has no view for it: a warning, and nothing opens
        Assert.Equal("Warning: 不存在任务扩展预制体：Loose", Engine.Logs[^1]);
        Assert.True(Red(loose) && UIRoot.Instance.m_MissionExtendsPanel.childCount == views);
        loose.Btn_ItemClick(); // picked again: the open map view stays
        Assert.True(!Red(loose) && mapView.gameObject.activeSelf);
    }

    [Fact]
    public void PanelsCloseInReverseOrderThroughTheOneCloseButton()
    {
        Mission1 m = Start1();
        UIRoot ui = UIRoot.Instance;
        // Each panel is built active and then switched off, so that Open is what shows it.
        GameObject shelf = Engine.Build<PanelBase>("Shelf", m.transform).gameObject, box = Engine.Build<PanelBase>("Box", m.transform).gameObject;
        shelf.SetActive(false); box.SetActive(false);
        shelf.GetComponent<PanelBase>().Open(); box.GetComponent<PanelBase>().Open();
        Assert.True(ui.m_PanelCloseGo.activeSelf && shelf.activeSelf && box.activeSelf);
        // Each press closes the most recently opened panel; the button hides only after the last
        // one closes.
        ui.Btn_ClosePanel();
        Assert.True(!box.activeSelf && shelf.activeSelf && ui.m_PanelCloseGo.activeSelf);
        ui.Btn_ClosePanel();
        Assert.False(shelf.activeSelf || ui.m_PanelCloseGo.activeSelf);
        shelf.GetComponent<PanelBase>().Open(); box.GetComponent<PanelBase>().Open();
        ui.CloseAllpanel();
        Assert.False(shelf.activeSelf || box.activeSelf);
        box.GetComponent<PanelBase>().Open();
        ui.ClosePanel(); // the stack was emptied: the button hides after this one
        Assert.False(box.activeSelf || ui.m_PanelCloseGo.activeSelf);
    }

    [Fact]
    public void ExtensionsAreCachedByPrefabBroughtToTheFrontAndClosedLatestFirst()
    {
        Mission1 m = Start1();
        UIRoot ui = UIRoot.Instance;
        GameObject lockGo = ViewPrefab("Lock"), drawer = ViewPrefab("Drawer");
        // Opening the same prefab twice returns the same cached view rather than a second
        // instance.
        View a = ui.OpenMissionExtends<View>(lockGo, m);
        Assert.Same(a, ui.OpenMissionExtends<View>(lockGo, m));
        View b = ui.OpenMissionExtends<View>(drawer, m);
        // Reopening a cached view moves it to the last sibling under the panel, and the close
        // button is moved after it.
        Assert.Same(a, ui.OpenMissionExtends<View>(lockGo, m));
        Transform close = ui.m_MECloseGo.transform;
        Assert.True(a.transform.parent == ui.m_MissionExtendsPanel && a.transform.GetSiblingIndex() == ui.m_MissionExtendsPanel.childCount - 1);
        Assert.Equal(close.parent.childCount - 1, close.GetSiblingIndex());
        // CloseME shuts the view brought forward last, the lock, before the drawer. When none is
        // left, the close button hides.
        ui.CloseME();
        Assert.True(!a.gameObject.activeSelf && b.gameObject.activeSelf && ui.m_MECloseGo.activeSelf);
        ui.CloseME();
        Assert.False(b.gameObject.activeSelf || ui.m_MECloseGo.activeSelf);
        // A closed view is still cached: reopening it gives the same instance and shows the close
        // button again.
        Assert.Same(a, ui.OpenMissionExtends<View>(lockGo, m));
        Assert.True(a.gameObject.activeSelf && ui.m_MECloseGo.activeSelf);
    }

    [Fact]
    public void OtherViewsCloseInReverseAndMETipsShowsASpriteAtItsSize()
    {
        Start1();
        UIRoot ui = UIRoot.Instance;
        string closed = "";
        // Each callback runs when its view is closed, so the string records the closing order.
        ui.OpenOther(() => closed += "1");
        ui.OpenOther(() => closed += "2");
        Transform close = ui.m_OtherCloseGo.transform;
        Assert.True(close.gameObject.activeSelf && close.GetSiblingIndex() == close.parent.childCount - 1);
        ui.Btn_OtherCloseClick();
        Assert.True(closed == "2" && close.gameObject.activeSelf);
        ui.Btn_OtherCloseClick();
        // "21" means the later view closed first; the button hides after the last one.
        Assert.False(closed != "21" || close.gameObject.activeSelf);
        // The tip panel is expected to size its image to the sprite's 120×80.
        METips tips = ui.OpenMETips(Engine.BlankSprite("Hint", 120, 80));
        Assert.True(tips.gameObject.activeInHierarchy && tips.m_Image.sprite.name == "Hint" && ui.m_MECloseGo.activeSelf);
        Assert.Equal(new Vector2(120, 80), tips.m_Image.rectTransform.sizeDelta);
    }

    [Fact]
    public void ALeftPressShowsTheClickEffectWhereANonUIGraphicIsHit()
    {
        Start1();
        UIRoot ui = UIRoot.Instance;
        // The top panel is offset by (10, 20) so that the effect's position shows the conversion
        // into that panel's space.
        ui.m_TopPanel.localPosition = new Vector3(10, 20, 0);
        Image lamp = new GameObject("Lamp").AddComponent<Image>();
        lamp.transform.SetParent(MissionManager.Instance.m_MissionNow.transform, false);
        lamp.rectTransform.sizeDelta = new Vector2(100, 100);
        lamp.rectTransform.localPosition = new Vector3(300, 200, 0);
        GameObject effect = ui.m_ClickEffectImage.gameObject;
        Input.PressMouse(0, new Vector3(600, 600, 0)); // nothing there
        Engine.Step();
        Assert.False(effect.activeSelf);
        // This press is expected to hit the lamp.
        Input.PressMouse(0, new Vector3(310, 190, 0));
        Engine.Step();
        Assert.True(effect.activeSelf);
        // The effect's anchored position (300, 170) is the press point (310, 190) less the top
        // panel's (10, 20).
        Assert.Equal(new Vector2(300, 170), ui.m_ClickEffectImage.rectTransform.anchoredPosition);
        Engine.Advance(0.5f); // its frames play out and it hides
        Assert.False(effect.activeSelf);
        // Layer 5 is "UI" in LayerToName, and a hit on a graphic in that layer should show no
        // effect.
        lamp.gameObject.layer = 5;
        Input.PressMouse(0, new Vector3(310, 190, 0));
        Engine.Step();
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void TheSpinnerTurnsUntilClosedAndATipRisesFadesAndClears()
    {
        Start1();
        UIRoot ui = UIRoot.Instance;
        ui.ShowLoading();
        Engine.Advance(0.2f);
        float turned = ui.m_LoadingTrans.eulerAngles.z;
        Assert.True(ui.m_LoadingGo.activeSelf);
        // −72 after 0.2 s is one full turn a second clockwise: −360 × 0.2.
        Assert.Equal(-72, turned, 1); // one turn a second
        ui.CloseLoading();
        Engine.Advance(0.25f);
        // After CloseLoading the spinner is hidden, and its angle stays where it stopped.
        Assert.True(!ui.m_LoadingGo.activeSelf && ui.m_LoadingTrans.eulerAngles.z == turned);
        Transform tip = ui.m_TipText.transform;
        ui.ShowTip(TextID.Ok);
        Engine.Advance(1.5f);
        Assert.Equal(Text(TextID.Ok), ui.m_TipText.text);
        Assert.Equal(150, tip.localPosition.y, 1); // OutQuad at half time
        // The alpha follows the same eased fraction as the rise. An OutQuad at half time gives 1 −
        // 0.5² = 0.75, so the tip is at 0.75 × 200 = 150 and has faded to 1 − 0.75 = 0.25.
        Assert.Equal(0.25, ui.m_TipText.color.a, 2);
        // Passing false swaps the text without restarting the rise.
        ui.ShowTip(TextID.Yes, false); // only the text changes
        Assert.Equal(Text(TextID.Yes), ui.m_TipText.text);
        // After 3.1 s in all, past the 3 s tween, the tip should be at the top, hidden and
        // cleared.
        Engine.Advance(1.6f);
        Assert.True(tip.localPosition.y == 200 && Hidden(ui.m_TipText) && ui.m_TipText.text == "");
        // A new tip restarts the rise from y = 0, fully shown.
        ui.ShowTip(TextID.Ok);
        Assert.True(tip.localPosition.y == 0 && Shown(ui.m_TipText));
    }
}
