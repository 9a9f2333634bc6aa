/*
 * Builds missions 7 to 10 with the images, sprites, panels and extension locks their scenes need,
 * opens each one, then drives its button handlers in play order. Engine time is advanced wherever
 * an effect must finish before the next step. Many, Sprites and Clear fill and reset the parts,
 * Wheels makes a digit-wheel lock, Dial turns it, Get finds a panel under the opened mission, and
 * Next checks which mission follows. Each mission fact ends by clicking the door and checking the
 * mission that follows. The last fact checks how a wheel lock wraps and how long it waits before
 * its key can be taken.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Missions 7 to 10 built as their prefabs hold them, played to their exits.</summary>
public class Missions7To10Tests : MissionTest
{
    /// <summary>
    /// Creates n new children of parent, named after T plus an index such as Image0 and Image1, and
    /// returns their components in creation order; SetParent with false keeps each child's local
    /// values instead of recomputing them to hold a world position.
    /// </summary>
    static T[] Many<T>(Component parent, int n) where T : Component
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++)
        {
            GameObject g = new GameObject(typeof(T).Name + i);
            g.transform.SetParent(parent.transform, false);
            // A T the new object already carries is taken before one is added, so the same helper
            // serves types a fresh object may already have.
            a[i] = g.GetComponent<T>() ?? g.AddComponent<T>();
        }
        return a;
    }

    /// <summary>
    /// Returns n blank 8 by 8 sprites named S0 to S(n-1), enough to fill sprite arrays the tests
    /// only compare by identity.
    /// </summary>
    static Sprite[] Sprites(int n) { return Enumerable.Range(0, n).Select(i => Engine.BlankSprite("S" + i, 8, 8)).ToArray(); }

    /// <summary>
    /// Sets each graphic to fully transparent white, so whatever the later Shown checks find
    /// visible was made visible by play and not by the build.
    /// </summary>
    static void Clear(params Graphic[] gs) { foreach (Graphic g in gs) { g.color = new Color(1, 1, 1, 0); } }

    /// <summary>A wheel lock prefab (not yet an asset) whose wheels all stand at 0.</summary>
    static E Wheels<E>(string key, int count = 10) where E : SPMBase
    {
        E e = Engine.Build<E>();
        e.m_CorrectKey = key;
        // m_NumCount is how many numbers each wheel holds; the wrap fact uses 4, so four clicks
        // bring a wheel's value back to 0.
        e.m_NumCount = count;
        // Twenty units per number: the wrap fact expects a wheel clicked four times to stand at 4
        // * 20 = 80 on y.
        e.m_ItemSpace = 20;
        // A new int array is zero-filled, one entry per key digit, which is what leaves every
        // wheel at 0.
        e.m_myKey = new int[key.Length];
        // One click trigger and one scrolling content transform per key digit, so a key such as
        // "507" gives three wheels.
        e.m_ItemTriggers = Many<Image>(e, key.Length);
        e.m_ContentTrans = Many<RectTransform>(e, key.Length);
        return e;
    }

    /// <summary>Clicks wheel i code[i] times.</summary>
    static void Dial(string code, Action<int> click)
    {
        // Each character's distance from '0' is its click count: "507" clicks wheel 0 five times,
        // wheel 1 not at all and wheel 2 seven times, with all of wheel 0's clicks coming first.
        for (int i = 0; i < code.Length; i++) { for (int n = 0; n < code[i] - '0'; n++) { click(i); } }
    }

    /// <summary>
    /// Looks only at direct children named exactly as P's type; with no such child Find returns
    /// null and the GetComponent call throws, failing the test at that point.
    /// </summary>
    static P Get<P>(Component m) where P : Component { return m.transform.Find(typeof(P).Name).GetComponent<P>(); }

    /// <summary>
    /// IsType passes only for exactly N and not for a subclass, so this pins the mission the
    /// manager moved to.
    /// </summary>
    static void Next<N>() { Assert.IsType<N>(MissionManager.Instance.m_MissionNow); }

    [Fact]
    public void Mission7PlaysFromTheScreensThroughTheModemToTheCardReaderDoor()
    {
        Mission7 p = Mission<Mission7>();
        p.m_ComputerScreenImages = Many<Image>(p, 2);
        p.m_ComputerScreenBigImages = Many<Image>(p, 2);
        Clear(p.m_ComputerScreenImages.Concat(p.m_ComputerScreenBigImages).Append(p.m_DoorImage).ToArray());
        // The door starts unclickable so the check after the card swipe shows that play turned it
        // on.
        p.m_DoorTrigger.raycastTarget = false;
        ME7Lock reader = Engine.Build<ME7Lock>();
        // The card reader is linked as the object the mission's card button opens.
        p.m_MECardGo = reader.gameObject;
        Panel<Panel7_Computer1>(p);
        Panel<Panel7_Computer2>(p).m_LineIcons = Sprites(5);
        Panel<Panel7_Computer6>(p);
        Panel<Panel7_Computer7>(p);
        Panel_Morden mo = Panel<Panel_Morden>(p);
        mo.m_ContentTrans = Many<RectTransform>(mo, 5);
        mo.m_LindesImages = Many<Image>(mo, 5);
        Panel_MordenBig big = Panel<Panel_MordenBig>(p);
        big.m_panel = mo;
        big.m_USBImages = Many<Image>(big, 5);
        big.m_Trigger = Many<Image>(big, 5);
        big.m_USBSprite = Sprites(5);
        // From here the test works on what lives under the opened mission m, which is why the
        // modem panels are fetched again with Get instead of being reused.
        Mission7 m = Open(p, reader);

        Panel7_Computer1 c1 = Get<Panel7_Computer1>(m);
        c1.Open();
        c1.Btn_ScreenClick();
        c1.Btn_OpenAllComputer();
        // 1.1 seconds lets the screens finish appearing before all four screen images are checked.
        Engine.Advance(1.1f);
        Assert.True(m.m_ComputerScreenImages.Concat(m.m_ComputerScreenBigImages).All(Shown));
        Panel7_Computer6 c6 = Get<Panel7_Computer6>(m);
        c6.Open(false);
        c6.Btn_GetCard();
        Pick("LockCard");
        // Order matters: setting the locked card, unlocking it and setting it again is what turns
        // LockCard into Card in the bag.
        c1.Btn_SetCard();
        c1.Btn_UnLockCard();
        c1.Btn_SetCard();
        Assert.True(Has("Card") && !Has("LockCard"));

        Panel7_Computer2 c2 = Get<Panel7_Computer2>(m);
        c2.Open(false);
        c2.Btn_GetLines();
        mo = Get<Panel_Morden>(m);
        big = Get<Panel_MordenBig>(m);
        mo.Open();
        // A Step after each Open lets that panel's first frame run before the next panel opens and
        // before any click.
        Engine.Step();
        big.Open();
        Engine.Step();
        Pick("H7");
        // With H7 picked, slot 0 places line image 4 under content 0; a second click on the same
        // slot gives H7 back and hides that image, as the next two assertions check.
        big.Btn_USBClick(0);
        Assert.True(!Has("H7") && Shown(mo.m_LindesImages[4]) && mo.m_LindesImages[4].transform.parent == mo.m_ContentTrans[0]);
        big.Btn_USBClick(0);
        Assert.True(Has("H7") && Hidden(mo.m_LindesImages[4]));
        string[] order = { "H4", "H7", "H6", "H5", "H3" };
        // Filling slots 0 to 4 in the order H4, H7, H6, H5, H3 sets m_IsSetLine and makes every
        // slot unclickable.
        for (int i = 0; i < 5; i++) { Pick(order[i]); big.Btn_USBClick(i); }
        Assert.True(m.m_IsSetLine && !big.m_Trigger.Any(t => t.raycastTarget));

        m.Btn_OpenCard();
        reader = Extension<ME7Lock>();
        // Opened before computer 7 unlocks the door, the reader's title is not "Active"; the
        // extension is closed and reopened after the unlock.
        Assert.NotEqual("Active", reader.m_TitleText.text);
        UIRoot.Instance.Btn_MissionExtendsClose();
        Panel7_Computer7 c7 = Get<Panel7_Computer7>(m);
        c7.Open();
        Engine.Step();
        c7.Btn_ScreenClick();
        c7.Btn_UnLockDoor();
        Assert.Equal("Active", reader.m_TitleText.text);
        m.Btn_OpenCard();
        Pick("Card");
        reader.Btn_FlashCard();
        // 1.6 seconds lets the swipe finish: the reader closes, the card leaves the bag and the
        // door becomes clickable and visible.
        Engine.Advance(1.6f);
        Assert.True(!reader.gameObject.activeSelf && !Has("Card") && m.m_DoorTrigger.raycastTarget && Shown(m.m_DoorImage));
        m.Btn_DoorClick();
        Next<Mission8>();
    }

    [Fact]
    public void Mission8PlaysFromTheScoreBoardToTheKeyedDoor()
    {
        Mission8 p = Mission<Mission8>();
        Clear(p.m_DoorOpenImage);
        Panel8_ScoreBoard sb = Panel<Panel8_ScoreBoard>(p);
        sb.m_Triggers = Many<Image>(sb, 4);
        sb.m_KeyImage.raycastTarget = false;
        ME8ScoreBox box = Engine.Build<ME8ScoreBox>();
        box.m_PaperImage.raycastTarget = false;
        Panel<Panel8_CupBoard>(p).m_MEScoreBoxGo = box.gameObject;
        // A three-wheel table lock with the default ten numbers per wheel, opened by "507".
        ME8TableBox tb = Wheels<ME8TableBox>("507");
        tb.m_KeyTrigger.raycastTarget = false;
        Panel8_Table table = Panel<Panel8_Table>(p);
        table.m_METableBoxGo = tb.gameObject;
        Clear(table.m_BoxOpenImage);
        Panel<Panel8_FootBall>(p);
        p.m_DoorPanel = Panel<Panel8_Door>(p);
        Mission8 m = Open(p, box, tb);

        sb = Get<Panel8_ScoreBoard>(m);
        sb.Open();
        // Clicks item 0 once, item 1 twice, item 2 never and item 3 nine times; the title shows
        // the digits as two pairs with three spaces between.
        Dial("1209", sb.Btn_ItemClick);
        Assert.Equal("12   09", sb.m_TitleText.text);
        Assert.True(sb.m_KeyImage.raycastTarget && !sb.m_Triggers.Any(t => t.raycastTarget));
        sb.Btn_GetKey();
        Panel8_CupBoard cup = Get<Panel8_CupBoard>(m);
        cup.Open();
        cup.Btn_OpenScoreBox();
        box = Extension<ME8ScoreBox>();
        Pick("ScoreKey");
        box.Btn_InsertKey();
        // 1.1 seconds of box animation must pass before the paper becomes clickable.
        Engine.Advance(1.1f);
        Assert.True(box.m_PaperImage.raycastTarget);
        box.Btn_GetPaper();
        // Picking the paper shows its big sprite in the bag's big icon; the second Pick of the
        // same item follows the check, a pattern repeated for the card and the garbage.
        Pick("Paper");
        Assert.Equal(box.m_PaperSpriteBig, m.m_Bag.m_BigIcon.sprite);
        Pick("Paper");

        table = Get<Panel8_Table>(m);
        table.Open();
        table.Btn_OpenTableBox();
        tb = Extension<ME8TableBox>();
        Dial("507", tb.Btn_ItemClick);
        // 1.3 seconds covers the wheels' scroll and the box opening; the open image and the key
        // trigger change only after it.
        Engine.Advance(1.3f);
        Assert.True(Shown(table.m_BoxOpenImage) && tb.m_KeyTrigger.raycastTarget);
        tb.Btn_GetKey();
        Panel8_FootBall ball = Get<Panel8_FootBall>(m);
        ball.Open();
        ball.Btn_LookFootBall();
        // The football's big sprite is shown through the tips extension, not through a panel of
        // its own.
        Assert.Equal(ball.m_FootBallBigSprite, Extension<METips>().m_Image.sprite);

        m.Btn_DoorClick();
        Assert.True(m.m_DoorPanel.gameObject.activeSelf);
        Pick("DoorKey");
        m.m_DoorPanel.Btn_SetKey();
        // After 1.1 seconds with the door key set, the door panel is closed and the open door
        // image is visible.
        Engine.Advance(1.1f);
        Assert.True(!m.m_DoorPanel.gameObject.activeSelf && Shown(m.m_DoorOpenImage));
        UIRoot.Instance.Btn_ClosePanel(); // the door left the panel stack: the next close is the ball's
        Assert.False(ball.gameObject.activeSelf);
        m.Btn_DoorClick();
        Next<Mission9>();
    }

    [Fact]
    public void Mission9PlaysFromTheCardThroughTheBoxAndVendingMachineToTheCodedDoor()
    {
        Mission9 p = Mission<Mission9>();
        Clear(p.m_TipText, p.m_VendingMatchineText, p.m_BoxOpenImage, p.m_DoorOpenImage);
        Panel<Panel9_Plate>(p);
        ME9FlashCard fc = Engine.Build<ME9FlashCard>();
        Clear(fc.m_TipText);
        p.m_MEFlashCardGo = fc.gameObject;
        // The bar table panel is kept in the mission's field and also used directly, and it shares
        // the flash card object with the mission.
        Panel9_BarTable bar = p.m_BarTablePanel = Panel<Panel9_BarTable>(p);
        bar.m_MEFlashCardGo = fc.gameObject;
        bar.m_BigSprite = Sprites(3);
        // The big picture starts inactive so the test can see Btn_OpenBigPic activate it and the
        // other-close button deactivate it.
        bar.m_BigPicImage.gameObject.SetActive(false);
        Clear(bar.m_TipText);
        ME9BoxLock lk = Wheels<ME9BoxLock>("2046");
        ME9Box bx = Engine.Build<ME9Box>();
        bx.m_MEBoxLockGo = lk.gameObject;
        bx.m_CoinImage.raycastTarget = false;
        Panel<Panel9_Box>(p).m_MEBoxGo = bx.gameObject;
        Clear(Panel<Panel9_VendingMatchine>(p).m_TipText);
        ME9DoorLock dl = Engine.Build<ME9DoorLock>();
        // Four digits, with m_IsAutoSuccess set so that entering the fourth digit is enough; no
        // confirm button is pressed in play.
        dl.m_CorrectKeys = "1314";
        dl.m_IsAutoSuccess = true;
        dl.m_ClickTriggers = Many<Image>(dl, 10);
        // Gives each key trigger one Text child, named Text0.
        foreach (Image k in dl.m_ClickTriggers) { Many<Text>(k, 1); }
        p.m_DoorPanel = Panel<Panel9_Door>(p);
        p.m_DoorPanel.m_MEDoorLockGo = dl.gameObject;
        Mission9 m = Open(p, fc, lk, bx, dl);

        Panel9_Plate plate = Get<Panel9_Plate>(m);
        plate.Open();
        plate.Btn_GetCard();
        // Taking the card puts it in the bag and hides the card image in the room.
        Assert.True(Has("Card") && Hidden(m.m_CardImage));
        m.Btn_OpenFlashCard();
        fc = Extension<ME9FlashCard>();
        Pick("Card");
        fc.Btn_FlashCard();
        Engine.Advance(1.1f);
        // One swipe with the card shows three tip texts, on the reader, on the bar table panel and
        // on the mission, and turns off the reader's trigger.
        Assert.True(Shown(fc.m_TipText) && Shown(m.m_BarTablePanel.m_TipText) && Shown(m.m_TipText) && !fc.m_Trigger.raycastTarget);
        Pick("Card");
        Assert.Equal(fc.m_CardBigSprite, m.m_Bag.m_BigIcon.sprite);
        Pick("Card");
        bar = m.m_BarTablePanel;
        bar.Open();
        bar.Btn_OpenBigPic(1);
        Assert.True(bar.m_BigPicImage.gameObject.activeSelf && bar.m_BigPicImage.sprite == bar.m_BigSprite[1]);
        UIRoot.Instance.Btn_OtherCloseClick();
        Assert.False(bar.m_BigPicImage.gameObject.activeSelf);

        Panel9_Box pb = Get<Panel9_Box>(m);
        pb.Open();
        pb.Btn_OpenBox();
        bx = Extension<ME9Box>();
        bx.Btn_OpenBox();
        lk = Extension<ME9BoxLock>();
        // "2046" clicks wheel 0 twice, wheel 1 never, wheel 2 four times and wheel 3 six times.
        Dial("2046", lk.Btn_ItemClick);
        Engine.Advance(1.3f);
        Assert.True(!lk.gameObject.activeSelf && bx.m_CoinImage.raycastTarget && Shown(m.m_BoxOpenImage));
        bx.Btn_GetCoin();
        Panel9_VendingMatchine vm = Get<Panel9_VendingMatchine>(m);
        vm.Open();
        Pick("Coin");
        vm.Btn_InsertCoin();
        // The vending machine needs 3.2 seconds before its texts show, the longest wait in these
        // facts.
        Engine.Advance(3.2f);
        Assert.True(Shown(m.m_VendingMatchineText) && Shown(vm.m_TipText));

        m.Btn_DoorClick();
        m.m_DoorPanel.Btn_OpenLock();
        dl = Extension<ME9DoorLock>();
        // Digits go in one at a time as strings; the panel's text mirrors them before the lock
        // closes after 1.6 seconds.
        foreach (char c in "1314") { dl.Btn_SetNum(c.ToString()); }
        Assert.Equal("1314", m.m_DoorPanel.m_Text.text);
        Engine.Advance(1.6f);
        Assert.True(m.m_IsOpenDoor && !dl.gameObject.activeSelf && !m.m_DoorPanel.gameObject.activeSelf && Shown(m.m_DoorOpenImage));
        UIRoot.Instance.Btn_ClosePanel(); // the door left the panel stack: the next close is the vending machine's
        Assert.False(vm.gameObject.activeSelf);
        m.Btn_DoorClick();
        Next<Mission10>();
    }

    [Fact]
    public void Mission10PlaysFromTheTipsThroughTheGateToTheCongratulation()
    {
        Mission10 p = Mission<Mission10>();
        p.m_DoorTrigger.raycastTarget = false;
        Clear(p.m_OpenDoorImage);
        Panel<Panel10_Garbage>(p);
        Panel<Panel10_BiliBoard>(p);
        ME10Gate g = Engine.Build<ME10Gate>();
        g.m_Texts = Many<Text>(g, 2);
        Panel<Panel10_Room>(p).m_MEGateGo = g.gameObject;
        Mission10 m = Open(p, g);

        Panel10_Garbage gb = Get<Panel10_Garbage>(m);
        gb.Open();
        gb.Btn_GetGarbage();
        Pick("Garbage");
        Assert.Equal(gb.m_GarbageSpriteBig, m.m_Bag.m_BigIcon.sprite);
        Pick("Garbage");
        Panel10_BiliBoard bb = Get<Panel10_BiliBoard>(m);
        bb.Open();
        bb.Btn_ShowTip();
        Assert.Equal(bb.m_TipSprite, Extension<METips>().m_Image.sprite);

        Panel10_Room room = Get<Panel10_Room>(m);
        room.Open();
        room.Btn_OpenGate();
        g = Extension<ME10Gate>();
        // A misspelt city marks the first field's label red when the open button is pressed.
        g.m_FirsetInput.text = "Oxfrod";
        g.Btn_Open();
        Assert.Equal(Color.red, g.m_Texts[0].color);
        g.m_FirsetInput.text = "Oxford";
        // ValueChanged is called by hand after each correction; once the first field is right its
        // label is black again, while the wrong number marks the second label red.
        g.ValueChanged(0);
        g.m_SecendInput.text = "3770";
        g.Btn_Open();
        Assert.Equal(Color.black, g.m_Texts[0].color);
        Assert.Equal(Color.red, g.m_Texts[1].color);
        g.m_SecendInput.text = "3707";
        g.ValueChanged(1);
        g.Btn_Open();
        // Both fields right closes the gate, locks the first input and swaps the closed door image
        // for the open one.
        Assert.True(!g.gameObject.activeSelf && !g.m_FirsetInput.interactable && m.m_DoorTrigger.raycastTarget && Shown(m.m_OpenDoorImage) && Hidden(m.m_CloseDoorImage));

        m.Btn_DoorClick();
        // The congratulation window waits until the chat started by the door click is finished.
        Assert.False(UIRoot.Instance.m_CWGo.activeSelf);
        FinishChat();
        Assert.True(UIRoot.Instance.m_CWGo.activeSelf);
        Assert.Equal(Text(TextID.Congratulations), UIRoot.Instance.m_CWTitleText.text);
        // Mission 10 is still current after its door, since no mission follows it.
        Next<Mission10>();
    }

    [Fact]
    public void AWheelLockWrapsAndOpensOnlyAfterTheLastScroll()
    {
        StartGame();
        ME8TableBox w = Wheels<ME8TableBox>("31", 4);
        w.m_KeyTrigger.raycastTarget = false;
        // The lock is marked as an asset and passed to OpenMissionExtends with a table panel; the
        // test plays the instance that call returns.
        Engine.MarkAsset(w.transform);
        w = UIRoot.Instance.OpenMissionExtends<ME8TableBox>(w.gameObject, Engine.Build<Panel8_Table>());
        // Four clicks on a four-number wheel bring its value from 3 back to 0, yet after 0.2
        // seconds the content stands at 4 * 20 = 80, one place past the last number and not back
        // at 0.
        Dial("4", w.Btn_ItemClick);
        Engine.Advance(0.2f);
        Assert.Equal(0, w.m_myKey[0]);
        Assert.Equal(w.m_ItemSpace * 4, w.m_ContentTrans[0].anchoredPosition.y, 3);
        // Three more clicks set wheel 0 to 3 and one click sets wheel 1 to 1, matching "31": every
        // trigger is disabled at once, but the key trigger waits for the scroll.
        Dial("31", w.Btn_ItemClick);
        Assert.True(w.m_ItemTriggers.All(t => !t.raycastTarget) && !w.m_KeyTrigger.raycastTarget);
        // 0.16 seconds later the scroll has ended and the key can be taken.
        Engine.Advance(0.16f);
        Assert.True(w.m_KeyTrigger.raycastTarget);
    }
}
