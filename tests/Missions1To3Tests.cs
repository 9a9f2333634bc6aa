/*
 * Builds missions 1 to 3 from their prefab data, adds test-made panels and extension prefabs under
 * each mission, and then plays each mission through its panels, keypads and bag items to the door.
 * A test first calls Mission<T>() to start the game, then fills in the prefab, and only then calls
 * Open(m). After that the live copies are reached through Open<T>() and Live<T>(), not through the
 * prefab objects. Each mission test ends by checking that the next mission is current and that its
 * PlayerPrefs flag is 1. The last test drives a bare PMBase keypad on its own, once without
 * auto-success and once with it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Missions 1 to 3 built as their prefabs hold them (blank art), played to their exits.</summary>
public class Missions1To3Tests : MissionTest
{
    /// <summary>The three objects of a table close-up.</summary>
    static T Table<T>(MissionBase m) where T : Panel2_TableBase
    {
        // Three images become the movable table pieces; the Mission 2 test indexes the third one
        // as m_TableTrans[2].
        T t = Panel<T>(m);
        t.m_TableTrans = new[] { Add<Image>(t).rectTransform, Add<Image>(t).rectTransform, Add<Image>(t).rectTransform };
        return t;
    }

    /// <summary>An extension prefab; a keypad gets a labelled key and its code.</summary>
    static T ME<T>(string code = null) where T : MissionExtendsBase
    {
        // Only keypads get a code and a trigger, and other extensions pass through unchanged; the
        // single Image with a Text child is the key whose fading the PMBase test checks.
        T e = Engine.Build<T>();
        PMBase pm = e as PMBase;
        if (pm != null)
        {
            pm.m_ClickTriggers = new[] { Add<Image>(e) };
            Add<Text>(pm.m_ClickTriggers[0]);
            pm.m_CorrectKeys = code;
        }
        Engine.MarkAsset(e.transform);
        return e;
    }

    /// <summary>
    /// Pairs a bag item name with the extension prefab it opens; picking "Book" later brings up the
    /// live ME2Book.
    /// </summary>
    static MEInfo Info(string name, Component me) { return new MEInfo { m_Name = name, m_MEGo = me.gameObject }; }

    static T Add<T>(Component parent) where T : Component
    {
        // SetParent with false keeps the new object's local layout instead of keeping its world
        // position.
        T c = new GameObject(typeof(T).Name).AddComponent<T>();
        c.transform.SetParent(parent.transform, false);
        return c;
    }

    /// <summary>
    /// Setting alpha to 0 makes these images start Hidden, so a later Shown check proves the game
    /// faded them in.
    /// </summary>
    static void Clear(params Graphic[] gs) { foreach (Graphic g in gs) { g.color = new Color(1, 1, 1, 0); } }

    /// <summary>A 16x16 white drawing board on a 16x16 rect with a 16 px brush.</summary>
    static T Board<T>(Component parent) where T : UIDETB
    {
        // The board is set up so that a drag from x −8 to x 8 across its centre crosses it from
        // edge to edge.
        T b = Engine.Build<T>(null, parent.transform);
        RawImage r = b.gameObject.AddComponent<RawImage>();
        r.rectTransform.sizeDelta = new Vector2(16, 16);
        Texture2D t = new Texture2D(16, 16);
        // Walks all 256 pixels, with i%16 as the column and i/16 as the row; for example, i = 17
        // paints (1,1).
        for (int i = 0; i < 256; i++) { t.SetPixel(i % 16, i / 16, Color.white); }
        r.texture = t;
        b.m_BrushScale = 16;
        return b;
    }

    /// <summary>Presses at the first x offset from the board's centre, moves through the others a frame each, releases.</summary>
    static void Drag(UIDETB b, params float[] xs)
    {
        // The press position is set before OnPointerDown so the stroke begins there; each x then
        // gets its own frame so the per-frame drawing sees it.
        Input.mousePosition = b.transform.position + new Vector3(xs[0], 0);
        b.OnPointerDown(null);
        foreach (float x in xs)
        {
            Input.mousePosition = b.transform.position + new Vector3(x, 0);
            Engine.Step();
        }
        b.OnPointerUp(null);
    }

    /// <summary>The live panel of the open mission, opened by the player.</summary>
    static T Open<T>() where T : PanelBase
    {
        // Finds the panel among the live mission's children by its type name, so this reaches the
        // opened copy and not the prefab panel.
        T p = MissionManager.Instance.m_MissionNow.transform.Find(typeof(T).Name).GetComponent<T>();
        p.Open();
        Engine.Step();
        return p;
    }

    /// <summary>
    /// Returns the first match under UIRoot, which is where opened extension copies live.
    /// </summary>
    static T Live<T>() { return UIRoot.Instance.GetComponentInChildren<T>(); }

    /// <summary>
    /// Presses each character as its own one-character string; for example, "4213" becomes "4",
    /// "2", "1", "3".
    /// </summary>
    static void Keys(string keys, Action<string> press) { foreach (char c in keys) { press(c.ToString()); } }

    static void AssertNext<T>(MissionName name)
    {
        Assert.IsType<T>(MissionManager.Instance.m_MissionNow);
        Assert.Equal(1, PlayerPrefs.GetInt(name.ToString()));
    }

    [Fact]
    public void Mission1PlaysFromTheEraserToTheDoor()
    {
        Mission1 m = Mission<Mission1>();
        // The eraser board hangs on the mission itself and needs m_Mission to report to it.
        m.m_Eraser = Board<BlackBoardEraser>(m);
        m.m_Eraser.m_Mission = m;
        Clear(m.m_BoxOpenImage, m.m_DoorImage);
        Panel<Panel1_BlackBoard>(m);
        Panel<Panel1_Platform>(m);
        ME1Box box = ME<ME1Box>("4213");
        Clear(box.m_PartImage);
        // The part starts cleared and unclickable, so the check after the code is entered shows
        // the box revealed it.
        box.m_PartImage.raycastTarget = false;
        Panel<Panel1_Shelf>(m).m_MEBoxGo = box.gameObject;
        ME1Puzzle puzzle = ME<ME1Puzzle>();
        puzzle.m_ItemTrans = new RectTransform[0];
        Panel<Panel1_Puzzle>(m).m_MEPuzzleGo = puzzle.gameObject;
        ME1Door door = ME<ME1Door>("0917");
        // With auto-success the door opens on the right code alone; no Btn_RightClick is needed
        // later.
        door.m_IsAutoSuccess = true;
        Panel<Panel1_Door>(m).m_MEDoorGo = door.gameObject;
        m = Open(m);

        Open<Panel1_BlackBoard>().Btn_GetEraser();
        BlackBoardEraser eraser = m.m_Eraser;
        // Before the eraser is selected in the bag, a full drag leaves pixel (0,8) opaque.
        Drag(eraser, -8, 8);
        Assert.Equal(1, eraser.m_nowTex.GetPixel(0, 8).a);
        Pick("Eraser");
        // With the eraser selected, a press at the left edge clears (0,8) but leaves (12,8) opaque
        // and keeps the eraser in the bag; only the full stroke after it uses the eraser up.
        Drag(eraser, -8);
        Assert.True(eraser.m_nowTex.GetPixel(0, 8).a == 0 && eraser.m_nowTex.GetPixel(12, 8).a == 1 && Has("Eraser"));
        Drag(eraser, -8, 8);
        Assert.False(Has("Eraser"));

        Open<Panel1_Platform>().Btn_GetTip();
        Assert.True(Has("Tip"));
        Open<Panel1_Shelf>().Btn_PMClick();
        box = Live<ME1Box>();
        Keys("4213", box.Btn_SetNum);
        box.Btn_RightClick();
        // Advancing the clock lets the timed open run out before the images are checked.
        Engine.Advance(1.7f);
        Assert.True(Shown(box.m_PartImage) && box.m_PartImage.raycastTarget && Shown(m.m_BoxOpenImage) && Hidden(m.m_BoxCloseImage));
        box.Btn_GetPart2();
        Open<Panel1_Puzzle>().Btn_PuzzleClick();
        Pick("Part2");
        Live<ME1Puzzle>().Btn_ItemClick();
        Assert.False(Has("Part2"));

        Panel1_Door panel = Open<Panel1_Door>();
        panel.Btn_OpenMEDoor();
        Keys("0917", Live<ME1Door>().Btn_SetNum);
        Engine.Advance(1.7f);
        // The close-up door image fades out while the mission's own door image fades in.
        Assert.True(Hidden(panel.m_DoorImage) && Shown(m.m_DoorImage));
        panel.Btn_DoorClick();
        AssertNext<Mission2>(MissionName.Mission2);
    }

    [Fact]
    public void Mission2PlaysFromTheTablesToTheDoor()
    {
        Mission2 m = Mission<Mission2>();
        m.m_TableDownImages = new[] { Add<Image>(m), Add<Image>(m), Add<Image>(m) };
        m.m_PanelDoor = Panel<Panel2_Door>(m);
        // The box starts unclickable; the check after the table click shows that sliding table 2
        // enabled it.
        Table<Panel2_TableDown>(m).m_BoxImage.raycastTarget = false;
        Table<Panel2_TableUp>(m).m_BookImage.raycastTarget = false;
        ME2Garbage garbage = ME<ME2Garbage>();
        Table<Panel2_TableRight>(m).m_MEGarbageGo = garbage.gameObject;
        Panel<Panel2_BookShelf>(m);
        ME2Book book = ME<ME2Book>();
        // The book trigger starts off; colouring the board with the pen turns it on.
        book.m_Trigger.raycastTarget = false;
        BookColor color = Board<BookColor>(book);
        color.m_ME = book;
        color.m_DrawType = UIDETB.DrawType.Draw;
        Engine.MarkAsset(book.transform);
        ME2Box box = ME<ME2Box>("1024");
        box.m_KeyImage.raycastTarget = false;
        m.m_MEinfos = new[] { Info("Book", book), Info("TableBook", ME<ME2TableBook>()), Info("Box", box) };
        // Selecting Tip1 and then Tip2 and pressing the big icon combines them into one Tip item.
        m.m_CombiInfos = new[] { new CSInfo { m_OldName = "Tip1", m_PartName = "Tip2", m_NewName = "Tip", m_ItemType = ItemType.Tip } };
        m = Open(m);

        Panel2_TableDown down = Open<Panel2_TableDown>();
        down.Btn_TableClick(2);
        Engine.Advance(1.1f);
        // After table 2 is clicked and 1.1 s pass, it should sit at x 228, checked to one decimal
        // place.
        Assert.Equal(228, down.m_TableTrans[2].anchoredPosition.x, 1);
        Assert.True(down.m_BoxImage.raycastTarget);
        down.Btn_GetBox();
        Panel2_TableUp up = Open<Panel2_TableUp>();
        up.Btn_TableClick(0);
        UIRoot.Instance.Btn_ClosePanel();
        up = Open<Panel2_TableUp>(); // the card under the moved folder can still be taken, once
        Assert.True(up.m_BookImage.raycastTarget);
        up.Btn_GetBook();
        // Taking the card disables its image, so the card cannot be taken a second time.
        Assert.False(up.m_BookImage.raycastTarget);
        Open<Panel2_BookShelf>().Btn_GetBook();
        Open<Panel2_TableRight>().Btn_OpenGarbage();
        Live<ME2Garbage>().Btn_GetKnife();
        Live<ME2Garbage>().Btn_GetPen();
        Assert.True(Has("Box") && Has("TableBook") && Has("Book") && Has("Knife") && Has("Pen"));

        Pick("Book");
        Pick("Pen");
        Drag(Live<BookColor>(), -8, 8);
        // The pen stroke across the board enables the book's cut trigger and uses up the pen.
        Assert.True(Live<ME2Book>().m_Trigger.raycastTarget && !Has("Pen"));
        Pick("Knife");
        Live<ME2Book>().Btn_CutOut();
        Engine.Advance(1.1f);
        // The first cut keeps the knife and uses up the book; the second cut below uses up both
        // the knife and the table book.
        Assert.True(Has("Tip1") && Has("Knife") && !Has("Book"));
        Pick("TableBook");
        Pick("Knife");
        Live<ME2TableBook>().Btn_CutImage();
        Engine.Advance(1.1f);
        Assert.True(Has("Tip2") && !Has("Knife") && !Has("TableBook"));
        Pick("Tip1");
        Pick("Tip2");
        Bag.Btn_BigIconClick();
        Assert.True(Has("Tip") && !Has("Tip1") && !Has("Tip2"));
        Bag.Btn_CloseBig();

        Pick("Box");
        box = Live<ME2Box>();
        Keys("1024", box.Btn_SetNum);
        box.Btn_RightClick();
        Engine.Advance(1.7f);
        Assert.True(box.m_KeyImage.raycastTarget);
        box.Btn_Getkey();
        Engine.Advance(1.1f);
        Assert.True(Has("Key") && !Has("Box"));
        // The first door click opens the door panel; after the key goes in, m_isOpenDoor is set
        // and the panel closes, so the second click leaves the mission.
        m.Btn_OpenDoor();
        Pick("Key");
        m.m_PanelDoor.Btn_InsertKey();
        Engine.Advance(1.1f);
        Assert.True(m.m_isOpenDoor && !m.m_PanelDoor.gameObject.activeSelf);
        m.Btn_OpenDoor();
        AssertNext<Mission3>(MissionName.Mission3);
    }

    [Fact]
    public void Mission3PlaysFromThePianoToTheDoor()
    {
        Mission3 m = Mission<Mission3>();
        Clear(m.m_DoorOpenImage);
        m.m_PanelDoors = Panel<Panel3_Door>(m);
        Panel3_PianoBig piano = Panel<Panel3_PianoBig>(m);
        piano.m_Panel = Panel<Panel3_Piano>(m);
        piano.m_KeyItemImages = new[] { Add<Image>(piano) };
        Clear(piano.m_KeyImage);
        piano.m_KeyImage.raycastTarget = false;
        Panel<Panel3_Lockers>(m).m_AwlImage.raycastTarget = false;
        ME3Drum drum = ME<ME3Drum>();
        Panel<Panel3_BlackBoard>(m).m_MEDrumGo = drum.gameObject;
        m.m_MEinfos = new[] { Info("Spectrum", ME<ME3Spectrum>()) };
        m = Open(m);

        piano = Open<Panel3_PianoBig>();
        // These ten presses alone must not reveal the key; the two presses after them do.
        Keys("5574557564", piano.Btn_KeyClick);
        Engine.Advance(1.1f);
        Assert.True(Hidden(piano.m_KeyImage));
        Keys("32", piano.Btn_KeyClick);
        Engine.Advance(1.1f);
        // Revealing the key turns on its own image and turns off the key item image behind it.
        Assert.True(Shown(piano.m_KeyImage) && piano.m_KeyImage.raycastTarget && !piano.m_KeyItemImages[0].raycastTarget);
        piano.Btn_Getkey();
        Panel3_Lockers lockers = Open<Panel3_Lockers>();
        Pick("Key");
        lockers.Btn_Open();
        Engine.Advance(1.1f);
        Assert.True(lockers.m_AwlImage.raycastTarget);
        lockers.Btn_GetAwl();

        Panel3_BlackBoard board = Open<Panel3_BlackBoard>();
        board.Btn_GetSpectrum();
        Pick("Spectrum");
        Assert.NotNull(Live<ME3Spectrum>());
        board.Btn_OpenDrum();
        drum = Live<ME3Drum>();
        // A click without the awl gives nothing; with the awl selected, the first click still
        // gives no handle and the next one does.
        drum.Btn_Gethandle();
        Pick("Awl");
        drum.Btn_Gethandle();
        Assert.False(Has("Handle"));
        drum.Btn_Gethandle();
        Assert.True(Has("Handle"));

        m.Btn_DoorClick();
        Pick("Handle");
        m.m_PanelDoors.Btn_SetHandle();
        // The handle animation needs 2.2 s before the door shows open and the panel closes.
        Engine.Advance(2.2f);
        Assert.True(m.m_IsSetHandle && Shown(m.m_DoorOpenImage) && !m.m_PanelDoors.gameObject.activeSelf);
        m.Btn_DoorClick();
        AssertNext<Mission4>(MissionName.Mission4);
    }

    /// <summary>Back on an empty entry and Clear; a match in any case stops the keys; Success after the check mark, by itself or on Btn_Right.</summary>
    [Fact]
    public void PMBaseEndsInputOnACaseInsensitiveMatchAndSucceedsAutomaticallyOrOnRight()
    {
        StartGame();
        foreach (bool auto in new[] { false, true })
        {
            // Appends False or True to the prefab name, so the two passes open prefabs with
            // different names.
            PMBase prefab = ME<PMBase>("Ab1");
            prefab.m_IsAutoSuccess = auto;
            prefab.gameObject.name += auto;
            PMBase pm = UIRoot.Instance.OpenMissionExtends<PMBase>(prefab.gameObject, null);
            Image key = pm.m_ClickTriggers[0];
            // Back on an empty entry must not fail; "xy" followed by Back leaves "x", and Right on
            // the cleared entry does not succeed.
            pm.Btn_Back();
            Keys("xy", pm.Btn_SetNum);
            pm.Btn_Back();
            Assert.Equal("x", pm.m_ContentText.text);
            pm.Btn_Clear();
            pm.Btn_Right();
            // "aB1" matches "Ab1" when case is ignored, so input stops and the key becomes
            // unclickable at once.
            Keys("aB1", pm.Btn_SetNum);
            Assert.False(key.raycastTarget);
            Engine.Advance(0.3f);
            Assert.True(Shown(key));
            Engine.Advance(1.5f);
            // About 1.8 s in, only the auto-success pad has hidden its key and shows the check
            // mark; the other still shows the typed "aB1".
            Assert.Equal(auto, Hidden(key));
            Assert.Equal(auto ? "✓" : "aB1", pm.m_ContentText.text);
            // Right then finishes either pad: after 1.7 s the key, its label and the entry are all
            // hidden, and the entry shows the check mark.
            pm.Btn_Right();
            Engine.Advance(1.7f);
            Assert.True(Hidden(key) && Hidden(key.GetComponentInChildren<Text>()) && Hidden(pm.m_ContentText));
            Assert.Equal("✓", pm.m_ContentText.text);
        }
    }
}
