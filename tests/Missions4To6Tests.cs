/*
 * Builds missions 4 to 6 from their prefab data, adds test-made panels and extension prefabs, and
 * plays each mission to its door, checking that the next mission becomes current. Extension
 * prefabs made with Ext are collected in the shared static s_Exts until Open hands them all to the
 * base Open as assets and empties the list. For that reason each test must build all its
 * extensions between Mission<T>() and Open. The last test drives UIDETB directly through a
 * subclass that counts Complete calls. It checks where a brush pressed at a corner marks the
 * texture and when a stroke counts as complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Missions 4 to 6 built as their prefabs hold them, blank art, played to the exit.</summary>
public class Missions4To6Tests : MissionTest
{
    /// <summary>
    /// Collects extension prefabs from Ext until the next Open drains the list.
    /// </summary>
    static List<Transform> s_Exts = new List<Transform>();

    /// <summary>An extension prefab; made an asset when the mission opens.</summary>
    static T Ext<T>() where T : Component
    {
        T e = Engine.Build<T>();
        s_Exts.Add(e.transform);
        return e;
    }
    /// <summary>
    /// Builds a keypad that succeeds by itself on its code. Its one click trigger is a "Btn" image
    /// with a "Label" text, which Type checks is disabled.
    /// </summary>
    static T Pad<T>(string keys) where T : PMBase
    {
        T k = Ext<T>();
        k.m_CorrectKeys = keys;
        k.m_IsAutoSuccess = true;
        Image b = Child<Image>("Btn", k);
        Child<Text>("Label", b);
        k.m_ClickTriggers = new[] { b };
        return k;
    }
    static T Child<T>(string name, Component parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }
    /// <summary>
    /// Copies the collected prefabs and then clears the list, so the next test's mission starts
    /// with none.
    /// </summary>
    static T Open<T>(T prefab) where T : MissionBase
    {
        Transform[] assets = s_Exts.ToArray();
        s_Exts.Clear();
        return Open(prefab, assets);
    }
    /// <summary>
    /// Unlike Open&lt;T&gt;() in the other tests, this lets no frame pass after opening.
    /// </summary>
    static T OpenPanel<T>(MissionBase m) where T : PanelBase
    {
        T p = m.transform.Find(typeof(T).Name).GetComponent<T>();
        p.Open();
        return p;
    }
    /// <summary>
    /// Types the pad's own m_CorrectKeys one character at a time, then waits 0.6 s and expects the
    /// trigger to be off.
    /// </summary>
    static void Type(PMBase pad)
    {
        foreach (char c in pad.m_CorrectKeys) { pad.Btn_SetNum(c.ToString()); }
        Engine.Advance(0.6f);
        Assert.False(pad.m_ClickTriggers[0].raycastTarget);
    }
    /// <summary>
    /// Returns an n×n all-white texture; each layer and brush test gets its own texture to draw on.
    /// </summary>
    static Texture2D Tex(int n)
    {
        Texture2D t = new Texture2D(n, n);
        for (int x = 0; x < n; x++) { for (int y = 0; y < n; y++) { t.SetPixel(x, y, Color.white); } }
        return t;
    }

    [Fact]
    public void Mission4PlaysFromThePensToTheDoor()
    {
        Mission4 p = Mission<Mission4>();
        string[] pens = { "GreenPen", "RedPen", "PurplePen" };
        Panel4_Table table = Panel<Panel4_Table>(p);
        // The pen images are named after the pens, and m_PenSprites holds three null sprites.
        table.m_PenImages = pens.Select(n => Child<Image>(n, table)).ToArray();
        table.m_PenSprites = new Sprite[3];
        p.m_PenImages = pens.Select(n => Child<Image>(n, p)).ToArray();
        ME4Paint paint = Ext<ME4Paint>();
        paint.m_PaintBrokenBigImage.raycastTarget = false;
        RawImage[] layers = pens.Select(n =>
        {
            // Each layer object is named after its pen, which lets Find(n) reach the live layer,
            // and its PenType is parsed from that same name, such as "GreenPen".
            PenColored pen = Engine.Build<PenColored>(n, paint.transform);
            pen.m_MEPaint = paint;
            pen.m_PenType = Enum.Parse<PenColored.PenType>(n);
            pen.m_BrushScale = 8;
            RawImage image = pen.gameObject.AddComponent<RawImage>();
            image.texture = Tex(16);
            image.rectTransform.sizeDelta = new Vector2(16, 16);
            return image;
        }).ToArray();
        paint.m_GreenImages = new[] { layers[0] };
        paint.m_RedImages = new[] { layers[1] };
        paint.m_PurpleImages = new[] { layers[2] };
        p.m_MEPaintGo = paint.gameObject;
        Panel<Panel4_Box>(p).m_ME4BoxGo = Ext<ME4Box>().gameObject;
        Panel<Panel4_Wall>(p).m_MELisaGo = Ext<ME4Lisa>().gameObject;
        ME4Box2 box2 = Pad<ME4Box2>("0418");
        box2.m_KeyImage.raycastTarget = false;
        Panel<Panel4_Cupboard>(p).m_ME4Box2Go = box2.gameObject;
        p.m_panel = Panel<Panel4_Door>(p);
        Mission4 m = Open(p);

        Panel4_Table t = OpenPanel<Panel4_Table>(m);
        // Three clicks take the three pens, after which the table's trigger is off.
        for (int i = 0; i < 3; i++) { t.Btn_GetPen(); }
        Assert.False(t.m_Trigger.raycastTarget);
        Assert.All(pens, n => Assert.True(Has(n)));
        m.Btn_OpenPaint();
        Engine.Step();
        ME4Paint pt = Extension<ME4Paint>();
        foreach (string n in pens)
        {
            Assert.False(pt.m_PaintBrokenBigImage.raycastTarget);
            Pick(n);
            // One stroke over the four quarters of the layer wipes it.
            PenColored layer = pt.transform.Find(n).GetComponent<PenColored>();
            Vector3 c = layer.transform.position;
            Input.mousePosition = c + new Vector3(-4, -4);
            layer.OnPointerDown(null);
            foreach (Vector3 v in new[] { new Vector3(4, -4), new Vector3(4, 4), new Vector3(-4, 4) }) { Input.mousePosition = c + v; Engine.Step(); }
            layer.OnPointerUp(null);
            Assert.False(Has(n));
        }
        // The broken image becomes clickable only after all three layers are wiped.
        Assert.True(pt.m_PaintBrokenBigImage.raycastTarget);
        pt.Btn_BrokenImage();
        // The first click on the broken image gives no key; the second does, and the box below
        // needs it.
        Assert.False(Has("Key"));
        pt.Btn_BrokenImage();
        OpenPanel<Panel4_Box>(m).Btn_OpenBox();
        Pick("Key");
        Extension<ME4Box>().Btn_OpenBox();
        Extension<ME4Box>().Btn_GetMagnifier();
        OpenPanel<Panel4_Wall>(m).Btn_OpenLisa();
        Pick("Magnifier");
        ME4Lisa lisa = Extension<ME4Lisa>();
        lisa.Btn_SetMagnifier();
        // The lens follows the mouse within x -80..80, y -136..176; the big picture moves against it.
        foreach (var (v, lens) in new[] { (new Vector3(10, 20), new Vector2(10, 20)), (new Vector3(500, -500), new Vector2(80, -136)) })
        {
            // Example: an offset of (500,−500) clamps the lens to (80,−136), which moves the
            // picture to (−354.496, 499.9496).
            Input.mousePosition = lisa.m_Magnifier.position + v;
            Engine.Step();
            Assert.Equal(lens, lisa.m_MagnifierTrans.anchoredPosition);
            Assert.Equal(new Vector2(-lens.x * 4.4312f, -lens.y * 3.6761f), lisa.m_LisaTrans.anchoredPosition);
        }
        OpenPanel<Panel4_Cupboard>(m).Btn_OpenBox();
        ME4Box2 b2 = Extension<ME4Box2>();
        Type(b2);
        Assert.True(b2.m_KeyImage.raycastTarget);
        b2.Btn_GetKey();
        m.Btn_OpenDoor();
        // Clicking the door without Key2 only opens the door panel; after the key goes in, the
        // panel closes and the next click leaves the mission.
        Assert.True(m.m_panel.gameObject.activeSelf);
        Pick("Key2");
        m.m_panel.Btn_OpenDoor();
        Engine.Advance(1.1f);
        Assert.False(m.m_panel.gameObject.activeSelf);
        m.Btn_OpenDoor();
        Assert.IsType<Mission5>(MissionManager.Instance.m_MissionNow);
    }

    [Fact]
    public void Mission5PlaysFromTheRedBottleToTheDoor()
    {
        Mission5 p = Mission<Mission5>();
        Panel<Panel5_WorkBench>(p).m_ME5BoxGo = Pad<ME5Box>("2917").gameObject;
        Panel5_ShowCase showCase = Panel<Panel5_ShowCase>(p);
        showCase.m_MEShowCaseLockGo = Pad<ME5ShowCaseLock>("RED").gameObject;
        // The showcase key trigger starts off; the check after the lock shows that opening the
        // lock enabled it.
        showCase.m_KeyTrigger.raycastTarget = false;
        Panel<Panel5_Washbasin>(p);
        Panel<Panel5_WorkBench2>(p).m_PanelMicrowScope = Panel<Panel5_MicrowScope>(p);
        Panel<Panel5_Door>(p).m_DoorImage.raycastTarget = false;
        ME5Paper paper = Ext<ME5Paper>();
        // Two blank sprites named P0 and P1 let the test see which page Btn_Select shows.
        paper.m_BigSprites = new[] { Engine.BlankSprite("P0", 8, 8), Engine.BlankSprite("P1", 8, 8) };
        p.m_MEinfos = new[] { new MEInfo { m_Name = "Papers", m_MEGo = paper.gameObject } };
        Mission5 m = Open(p);

        Panel5_WorkBench w = OpenPanel<Panel5_WorkBench>(m);
        w.Btn_RemoveRedBotttle();
        w.Btn_OpenBox();
        Type(Extension<ME5Box>());
        Extension<ME5Box>().Btn_GetPaper();
        Assert.True(Has("Paper"));
        Panel5_ShowCase s = OpenPanel<Panel5_ShowCase>(m);
        s.Btn_OpenShowCase();
        Type(Extension<ME5ShowCaseLock>());
        // The lock closes itself after the right code is typed.
        Assert.False(Extension<ME5ShowCaseLock>().gameObject.activeSelf);
        Assert.True(s.m_KeyTrigger.raycastTarget);
        s.Btn_Getkey();
        s.Btn_GetGlassPiece();
        Pick("GlassPiece");
        OpenPanel<Panel5_Washbasin>(m).Btn_WashGlassPiece();
        Panel5_WorkBench2 w2 = OpenPanel<Panel5_WorkBench2>(m);
        w2.Btn_MicrowScopeClick();
        // After the first microscope click the washed piece is gone from the bag and the scope
        // panel stays closed; the second click opens it.
        Assert.False(Has("GlassPieceClear"));
        Assert.False(w2.m_PanelMicrowScope.gameObject.activeSelf);
        w2.Btn_MicrowScopeClick();
        Assert.True(w2.m_PanelMicrowScope.gameObject.activeSelf);
        w2.Btn_GetPaper();
        Pick("Papers");
        ME5Paper pa = Extension<ME5Paper>();
        pa.Btn_Select(1);
        Assert.Equal("P1", pa.m_BigImage.sprite.name);
        // Showing a big page hides the selection, and Back brings it back; picking Papers again
        // closes the extension.
        Assert.False(pa.m_SelectGo.activeSelf);
        pa.Btn_Back();
        Assert.True(pa.m_SelectGo.activeSelf && !pa.m_BigImageGo.activeSelf);
        Pick("Papers");
        Assert.False(pa.gameObject.activeSelf);
        Panel5_Door d = OpenPanel<Panel5_Door>(m);
        Pick("Key");
        d.Btn_InsertKey();
        Engine.Advance(2.1f);
        // After the key and 2.1 s, the door image is clickable but fully faded.
        Assert.True(d.m_DoorImage.raycastTarget && Hidden(d.m_DoorImage));
        d.Btn_OpenDoor();
        Assert.IsType<Mission6>(MissionManager.Instance.m_MissionNow);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Mission6PlaysFromTheLighterToTheDoor(bool lampFirst)
    {
        Mission6 p = Mission<Mission6>();
        ME6Bottle bottle = Ext<ME6Bottle>();
        bottle.m_BottleSprites = new Sprite[2];
        Panel<Panel6_CupBoardLeft>(p).m_MEBottleGo = bottle.gameObject;
        Panel<Panel6_CupBoardRight>(p);
        Panel6_Table table = Panel<Panel6_Table>(p);
        ME6BoxPW box = Ext<ME6BoxPW>();
        // Sets up two wheels of four numbers each with code "12". The test expects one click on
        // wheel 0 and two on wheel 1 to open the box.
        box.m_CorrectKey = "12";
        box.m_NumCount = 4;
        box.m_myKey = new int[2];
        box.m_ItemTriggers = new[] { Child<Image>("Wheel", box) };
        box.m_FeImage.raycastTarget = false;
        box.m_ContentTrans = new[] { Child<RectTransform>("W0", box), Child<RectTransform>("W1", box) };
        table.m_MEBoxGo = box.gameObject;
        Panel<Panel6_LeftTable>(p).m_PanelTable = table;
        Panel<Panel6_DoorOpen>(p);
        // KeyDirty and Rag combine into Key; unlike Mission 2's combination, no item type is
        // given.
        p.m_CombiInfos = new[] { new CSInfo { m_OldName = "KeyDirty", m_PartName = "Rag", m_NewName = "Key" } };
        Mission6 m = Open(p);

        Panel6_CupBoardLeft cl = OpenPanel<Panel6_CupBoardLeft>(m);
        cl.Btn_GetLighter();
        OpenPanel<Panel6_CupBoardRight>(m).Btn_GetBeaker();
        cl.Btn_GetWater();
        Pick("Beaker");
        Extension<ME6Bottle>().Btn_ItemClick();
        // Each bottle pour gets 4.1 s before the next step.
        Engine.Advance(4.1f);
        cl.Btn_GetSO3();
        Pick("BeakerH2O");
        Extension<ME6Bottle>().Btn_ItemClick();
        Engine.Advance(4.1f);
        Panel6_Table t = OpenPanel<Panel6_Table>(m);
        t.Btn_GetBook();
        t.Btn_GetRag();
        t.Btn_OpenBox();
        ME6BoxPW b = Extension<ME6BoxPW>();
        b.Btn_ItemClick(0);
        b.Btn_ItemClick(1);
        b.Btn_ItemClick(1);
        Engine.Advance(0.2f);
        Assert.True(b.m_FeImage.raycastTarget && !b.m_ItemTriggers[0].raycastTarget);
        b.Btn_GetFe();
        Panel6_LeftTable l = OpenPanel<Panel6_LeftTable>(m);
        l.Btn_GetTweezers();
        // The key image is made invisible first, so the later Shown check proves the reaction
        // revealed it.
        l.m_KeyImage.InVisiable();
        Pick("BeakerH2SO4");
        l.Btn_BeakerClick();
        Action lamp = () => { Pick("Lighter"); l.Btn_AlcoholLightClick(); };
        Action fe = () => { Pick("Fe"); l.Btn_BeakerClick(); };
        // The theory runs both orders, lamp then iron and iron then lamp, and expects the same
        // key.
        if (lampFirst) { lamp(); fe(); } else { fe(); lamp(); }
        Engine.Advance(2.1f);
        Assert.True(Shown(l.m_KeyImage));
        Pick("Tweezers");
        l.Btn_BeakerClick();
        Pick("Rag");
        Pick("KeyDirty");
        Bag.Btn_BigIconClick();
        // The new Key should be selected in the bag right after the combination.
        Assert.True(Bag.IsSelect("Key") && !Has("Rag") && !Has("KeyDirty"));
        Panel6_DoorOpen d = OpenPanel<Panel6_DoorOpen>(m);
        d.Btn_InsertKey();
        Engine.Advance(2.1f);
        // After 2.1 s the closed door should have slid to x −248, checked to two decimal places.
        Assert.Equal(-248, d.m_DoorCloseTrans.anchoredPosition.x, 2);
        Assert.True(d.m_DoorTrigger.raycastTarget);
        d.Btn_DoorClick();
        Assert.IsType<Mission7>(MissionManager.Instance.m_MissionNow);
    }

    /// <summary>
    /// Counts Complete calls, so the test can see exactly when a stroke is judged complete.
    /// </summary>
    class Brush : UIDETB { public int m_Done; public override void Complete() { m_Done++; } }

    /// <summary>
    /// A brush of scale 8 pressed at the top right corner of a 16×16 texture marks only its own
    /// quarter (a 5×5 square, or 17 pixels of the circle); either type completes once more of the
    /// texture than m_CompleteRate is done.
    /// </summary>
    [Theory]
    [InlineData(UIDETB.DrawShape.Diamond, UIDETB.DrawType.Eraser, 25)]
    [InlineData(UIDETB.DrawShape.Circle, UIDETB.DrawType.Draw, 17)]
    public void UIDETBMarksOnlyItsBrushAtTheEdgeAndCompletesPastItsRate(UIDETB.DrawShape shape, UIDETB.DrawType type, int marked)
    {
        // Resets the engine instead of starting a game; a bare Canvas named UIRoot is the only
        // scene besides the brush.
        Engine.Reset();
        new GameObject("UIRoot").AddComponent<Canvas>();
        Brush b = new GameObject("Brush").AddComponent<Brush>();
        RawImage image = b.gameObject.AddComponent<RawImage>();
        image.texture = Tex(16);
        image.rectTransform.sizeDelta = new Vector2(16, 16);
        b.m_DrawShape = shape;
        b.m_DrawType = type;
        b.m_BrushScale = 8;
        Engine.Step();
        Input.mousePosition = new Vector3(7.5f, 7.5f);
        b.OnPointerDown(null);
        int done = 0;
        for (int x = 0; x < 16; x++)
        {
            for (int y = 0; y < 16; y++)
            {
                // A pixel counts as done when it is opaque for Draw or cleared for Eraser, and
                // every done pixel must lie in the top-right quarter, x and y above 10.
                if ((b.m_nowTex.GetPixel(x, y).a > 0.5f) == (type == UIDETB.DrawType.Draw)) { done++; Assert.True(x > 10 && y > 10, x + "," + y); }
            }
        }
        Assert.Equal(marked, done);
        // For the diamond, 25/256 is about 0.098; a rate of 0.108 gives no Complete, while 0.088
        // on the next release gives exactly one.
        b.m_CompleteRate = done / 256f + 0.01f;
        b.OnPointerUp(null);
        Assert.Equal(0, b.m_Done);
        b.m_CompleteRate = done / 256f - 0.01f;
        b.OnPointerUp(null);
        Assert.Equal(1, b.m_Done);
    }
}
