using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds a mission as its prefab holds it (the example's chats and tip art, no item rules; the
/// test adds its panels and extensions) and plays it through the bag.
/// </summary>
public abstract class MissionTest : GameTest
{
    protected static Window_Bag Bag { get { return Window<Window_Bag>(WindowName.Window_Bag); } }

    /// <summary>Starts the game and builds the mission's prefab.</summary>
    protected static T Mission<T>() where T : MissionBase
    {
        StartGame();
        MissionBase example = Resources.Load<GameObject>(AppConst.MissionPath + typeof(T).Name).GetComponent<MissionBase>();
        T m = Engine.Build<T>(typeof(T).Name);
        m.m_ChatDatas = example.m_ChatDatas;
        m.m_TipSprites = example.m_TipSprites;
        m.m_MEinfos = new MEInfo[0];
        m.m_CombiInfos = m.m_SplitInfos = new CSInfo[0];
        return m;
    }

    /// <summary>A closed panel of the mission.</summary>
    protected static T Panel<T>(MissionBase m) where T : PanelBase
    {
        T p = Engine.Build<T>(null, m.transform);
        p.m_Mission = m;
        p.gameObject.SetActive(false);
        return p;
    }

    /// <summary>Makes the extension prefabs assets, serves the mission prefab in place of the example's and opens it as the game does.</summary>
    protected static T Open<T>(T prefab, params Component[] assets) where T : MissionBase
    {
        foreach (Component c in assets) { Engine.MarkAsset(c.transform); }
        Engine.RegisterPrefab(AppConst.MissionPath + typeof(T).Name, prefab.gameObject);
        return OpenMission<T>(Enum.Parse<MissionName>(typeof(T).Name));
    }

    /// <summary>The mission's open (or closed) extension of that type.</summary>
    protected static T Extension<T>() where T : MissionExtendsBase { T t; UIRoot.Instance.GetMissionExtends(typeof(T).Name, out t); return t; }

    protected static bool Has(string name) { BagItem b; return Bag.HasItem(name, out b); }

    /// <summary>Clicks the bag item, which must be there, and lets a frame pass.</summary>
    protected static void Pick(string name)
    {
        BagItem b;
        Assert.True(Bag.HasItem(name, out b), name);
        b.Btn_ItemClick();
        Engine.Step();
    }
}
