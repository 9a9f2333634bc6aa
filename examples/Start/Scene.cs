/*
 * Builds, before the first frame, the objects the game's scripts expect to find. Build resets the
 * engine, then creates the UI root with its click effect and hidden overlays, and adds the
 * GameManager. Each window is built and registered as a prefab under AppConst.WindowPath plus its
 * class name. Then one mission per MissionName value is built and registered under
 * AppConst.MissionPath plus that name. The scripts reach windows and missions only through these
 * registered paths, so a renamed window class or enum value changes the path they load.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of starting the game: builds the objects the scripts look up by name or load
/// as prefabs, with blank art, as the scene and the prefabs would hold them. The missions' own
/// panels and puzzle views are not built here.
/// </summary>
public static class Scene
{
    /// <summary>Resets the world and builds the scene; the next frame runs GameManager.Start.</summary>
    public static void Build()
    {
        Engine.Reset();
        BuildUIRoot();
        new GameObject("GameManager").AddComponent<GameManager>();
        Window(BuildStart());
        Window(BuildBag());
        Window(BuildChat());
        Window(BuildTips());
        // Each enum value must match a mission class name in GameManager's assembly, since
        // BuildMission looks the type up by that name.
        foreach (MissionName name in Enum.GetValues(typeof(MissionName)))
        {
            MissionBase mission = BuildMission(name);
            Engine.RegisterPrefab(AppConst.MissionPath + name, mission.gameObject);
        }
    }

    /// <summary>A language id as the chat data holds it.</summary>
    public static string Id(TextID id) { return ((int)id).ToString(); }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Names are the prefix plus an index, e.g. Sprites("Sound", 2) gives "Sound0" and
        // "Sound1", each 64 by 32.
        for (int i = 0; i < count; i++) { sprites[i] = Engine.BlankSprite(name + i, 64, 32); }
        return sprites;
    }

    /// <summary>A prefab asset holding the component, its engine references blank.</summary>
    static GameObject Prefab<T>() where T : Component
    {
        GameObject go = Engine.Build<T>().gameObject;
        Engine.MarkAsset(go.transform);
        return go;
    }

    static void Window(WindowBase window)
    {
        // The key uses the concrete type, so a Window_Start is registered as AppConst.WindowPath +
        // "Window_Start".
        Engine.RegisterPrefab(AppConst.WindowPath + window.GetType().Name, window.gameObject);
    }

    static void BuildUIRoot()
    {
        UIRoot root = Engine.Build<UIRoot>("UIRoot");
        root.gameObject.AddComponent<Canvas>();
        root.gameObject.AddComponent<GraphicRaycaster>();
        // The effect object is inactive before PlayFrameBySprites is added. Each enable plays
        // three frames at the default 0.05 s interval: frame 0 at enable, 1 at 0.05 s, 2 at 0.10
        // s, then End at 0.15 s deactivates it again.
        root.m_ClickEffectImage.gameObject.SetActive(false);
        PlayFrameBySprites effect = root.m_ClickEffectImage.gameObject.AddComponent<PlayFrameBySprites>();
        effect.m_Sprites = Sprites("ClickEffect", 3);
        effect.m_EndType = PlayFrameEndType.Disable;
        root.m_METipsGo = Prefab<METips>();
        // These overlays start hidden, so only the start window shows at first.
        foreach (GameObject go in new[] { root.m_LoadingGo, root.m_CWGo, root.m_PanelCloseGo, root.m_MECloseGo, root.m_OtherCloseGo, root.m_AdMaskGo })
        {
            go.SetActive(false);
        }
    }

    static WindowBase BuildStart()
    {
        Window_Start start = Engine.Build<Window_Start>("Window_Start");
        start.m_MissionSprites = Sprites("Mission", 10);
        start.m_SoundBtnSprites = Sprites("Sound", 2);
        start.m_MissionTitleColors = new Color[10];
        // One colour per mission index, fading from blue to red; e.g. i = 3 gives (0.3, 0.5, 0.7).
        for (int i = 0; i < 10; i++) { start.m_MissionTitleColors[i] = new Color(i / 10f, 0.5f, 1 - i / 10f); }
        return start;
    }

    static WindowBase BuildBag()
    {
        Window_Bag bag = Engine.Build<Window_Bag>("Window_Bag");
        bag.m_BagItemPrefab = Prefab<BagItem>();
        ((RectTransform)bag.m_BagItemPrefab.transform).sizeDelta = new Vector2(100, 100);
        // With 100-high items and spacing 10, the 660-high column fits six items, since 6 × 100 +
        // 5 × 10 = 650.
        bag.m_VerticalTrans.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 10;
        bag.m_VerticalTrans.sizeDelta = new Vector2(110, 660);
        bag.m_BigGo.SetActive(false);
        return bag;
    }

    static WindowBase BuildChat()
    {
        Window_Chat chat = Engine.Build<Window_Chat>("Window_Chat");
        chat.m_ChacaterImages = new Image[2];
        chat.m_ChacaterNames = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            chat.m_ChacaterImages[i] = new GameObject("Portrait" + i).AddComponent<Image>();
            chat.m_ChacaterImages[i].transform.SetParent(chat.transform, false);
            RectTransform nameBg = new GameObject("NameBg" + i).GetComponent<RectTransform>();
            nameBg.SetParent(chat.transform, false);
            // Only the height is set: each name text sits in a background 40 high.
            nameBg.sizeDelta = new Vector2(0, 40);
            chat.m_ChacaterNames[i] = new GameObject("Name" + i).AddComponent<Text>();
            chat.m_ChacaterNames[i].transform.SetParent(nameBg, false);
        }
        return chat;
    }

    static WindowBase BuildTips()
    {
        Window_Tips tips = Engine.Build<Window_Tips>("Window_Tips");
        GameObject tip = new GameObject("Tip");
        tip.AddComponent<Image>();
        tip.AddComponent<AspectRatioFitter>();
        Engine.MarkAsset(tip.transform);
        tips.m_TipPrefab = tip;
        // All tip panels start hidden until the tips window opens one.
        foreach (GameObject go in new[] { tips.m_TipsGo, tips.m_BuyGo, tips.m_SelectionGo, tips.m_FreeTipGo }) { go.SetActive(false); }
        return tips;
    }

    static MissionBase BuildMission(MissionName name)
    {
        Type type = typeof(GameManager).Assembly.GetType(name.ToString());
        // Build is generic and the type is known only at run time, so it is called through
        // reflection; the second argument is passed as null.
        MissionBase mission = (MissionBase)typeof(Engine).GetMethod("Build").MakeGenericMethod(type).Invoke(null, new object[] { name.ToString(), null });
        mission.m_ChatDatas = new[] { Chat(TextID.Trapped, TextID.ConfirmUseTip), Chat(TextID.Congratulations, TextID.OverMission) };
        mission.m_TipSprites = Sprites(name + "Tip", 3);
        // Empty arrays rather than null, so mission code can loop over them.
        mission.m_MEinfos = new MEInfo[0];
        mission.m_CombiInfos = new CSInfo[0];
        mission.m_SplitInfos = new CSInfo[0];
        Mission1 mission1 = mission as Mission1;
        if (mission1 != null)
        {
            // Only Mission1 gets a blackboard: a 16 by 16 all-white texture shown at 32 by 32,
            // with an eraser that points back to the mission.
            RawImage board = new GameObject("BlackBoard").AddComponent<RawImage>();
            board.transform.SetParent(mission1.transform, false);
            board.rectTransform.sizeDelta = new Vector2(32, 32);
            Texture2D texture = new Texture2D(16, 16);
            for (int x = 0; x < 16; x++) { for (int y = 0; y < 16; y++) { texture.SetPixel(x, y, Color.white); } }
            board.texture = texture;
            mission1.m_Eraser = board.gameObject.AddComponent<BlackBoardEraser>();
            mission1.m_Eraser.m_Mission = mission1;
        }
        return mission;
    }

    /// <summary>Two lines: a character with a portrait speaks, then the player answers.</summary>
    static ChatDatas Chat(TextID first, TextID second)
    {
        return new ChatDatas
        {
            m_NPCNamesId = new[] { Id(TextID.TrappedTitle), Id(TextID.Yes) },
            m_NPCSprites = Sprites("Character", 1),
            m_NPCChatData = new[]
            {
                new ChatData { m_NPCIndex = 0, m_NPCTextId = Id(first) },
                new ChatData { m_NPCIndex = 1, m_NPCTextId = Id(second) },
            },
        };
    }
}
