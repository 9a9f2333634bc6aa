using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh world: the example's scene, started through GameManager.Start by
/// the frame loop, in English unless a test says otherwise.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Print = false;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    protected static void StartGame()
    {
        Scene.Build();
        Engine.Step();
    }

    protected static T Window<T>(WindowName name) where T : WindowBase
    {
        return WindowManager.Instance.GetWindow<T>(name);
    }

    protected static string Text(TextID id)
    {
        return LanguageManager.Instance.GetText(((int)id).ToString());
    }

    /// <summary>Plays the opened mission's intro chat to its end, as a player clicks through it.</summary>
    protected static void FinishChat()
    {
        Window_Chat chat = Window<Window_Chat>(WindowName.Window_Chat);
        while (chat.gameObject.activeSelf)
        {
            Engine.Step();
            chat.Btn_ContentClick();
        }
        Engine.Step();
    }

    /// <summary>Opens a mission as the game does, plays its intro and returns it.</summary>
    protected static T OpenMission<T>(MissionName name) where T : MissionBase
    {
        T mission = MissionManager.Instance.OpenMission<T>(name);
        FinishChat();
        return mission;
    }

    protected static bool Shown(Graphic g) { return g.color.a > 0.99f; }
    protected static bool Hidden(Graphic g) { return g.color.a < 0.01f; }
}
