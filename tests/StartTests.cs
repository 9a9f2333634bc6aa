/*
 * Checks the state right after start, the language table against its JSON resource, the frame
 * player's three play orders and end actions, and the sorting and hiding of mission objects. Facts
 * that need a running game call StartGame or build the scene; the frame player fact only resets
 * the engine.
 */
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void GameManagerStartOpensTheStartWindowOnMissionOne()
    {
        Scene.Build();
        // The price is set before the first Step, and the price text shows it only after a second
        // Step.
        StandIn.Store.SetPrice(ProductName.r9_remove_ad.ToString(), "$1.99");
        Engine.Step();
        Window_Start start = GameManager.Instance.m_WindowStart;
        Assert.True(start.gameObject.activeInHierarchy);
        Assert.Equal("LV\n----\n1", start.m_TitleText.text);
        Assert.False(start.m_LockGo.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission1"));
        Assert.Equal("Restore Purchases", start.m_RestoreText.text);
        Assert.Equal(Text(TextID.RemoveAd), start.m_RemoveText.text);
        Assert.True(AppConst.IsOpenSound);
        Assert.True(SoundManager.Instance.m_ASBGM.isPlaying);
        Assert.Equal("BGM", SoundManager.Instance.m_ASBGM.clip.name);
        Engine.Step();
        Assert.Equal("$1.99", start.m_PriceText.text);
    }

    /// <summary>Every id in the culture's language; English where the language is not one of the seven.</summary>
    [Fact]
    public void LanguageManagerGivesEachTextInTheCulturesLanguage()
    {
        string json = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "LanguageText.json"));
        JsonElement infos = JsonDocument.Parse(json).RootElement.GetProperty("Infos");
        string[] cultures = { "zh-CN", "en-US", "de-DE", "ru-RU", "fr-FR", "ja-JP", "ko-KR", "es-ES" };
        for (int i = 0; i < cultures.Length; i++)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(cultures[i]);
            LanguageManager manager = new GameObject("Language").AddComponent<LanguageManager>();
            manager.Init();
            foreach (TextID id in System.Enum.GetValues(typeof(TextID)))
            {
                JsonElement entry = default(JsonElement);
                // The last entry whose ID string equals the id's number wins; with none, entry
                // stays default and GetProperty throws, failing the fact.
                foreach (JsonElement e in infos.EnumerateArray()) { if (e.GetProperty("ID").GetString() == ((int)id).ToString()) { entry = e; } }
                // Column i for the seven languages at indices 0 to 6, and column 1, the en-US
                // column, for es-ES at index 7.
                Assert.Equal(entry.GetProperty("Texts")[i < 7 ? i : 1].GetString(), manager.GetText(((int)id).ToString()));
            }
        }
    }

    [Theory]
    [InlineData(PlayFrameType.None, PlayFrameEndType.Disable, "01222")]
    [InlineData(PlayFrameType.Repeat, PlayFrameEndType.None, "0120120")]
    [InlineData(PlayFrameType.PingPong, PlayFrameEndType.Destroy, "012100")]
    public void PlayFrameBySpritesPlaysItsFramesAndEndsAsItsTypesSay(PlayFrameType type, PlayFrameEndType end, string frames)
    {
        Engine.Reset();
        GameObject go = new GameObject("Effect");
        Image image = go.AddComponent<Image>();
        // Kept inactive while its fields are set, so play begins with them in place when it is
        // activated.
        go.SetActive(false);
        PlayFrameBySprites anim = go.AddComponent<PlayFrameBySprites>();
        anim.m_Sprites = new[] { Engine.BlankSprite("0", 1, 1), Engine.BlankSprite("1", 1, 1), Engine.BlankSprite("2", 1, 1) };
        // Two frame times per sprite; each Advance below moves one interval and records one more
        // sprite name after the first.
        anim.m_Interval = Engine.FrameTime * 2;
        anim.m_PlayType = type;
        anim.m_EndType = end;
        go.SetActive(true);
        string seen = image.sprite.name;
        // None holds the last sprite, "01222"; Repeat wraps, "0120120"; PingPong goes up, comes
        // back down and stays at 0, "012100".
        for (int i = 1; i < frames.Length; i++)
        {
            Engine.Advance(anim.m_Interval);
            seen += image.sprite.name;
        }
        // Four more intervals give the end action time to run.
        Engine.Advance(anim.m_Interval * 4);
        Assert.Equal(frames, seen);
        // A destroyed object compares equal to null, so this checks that Disable left it inactive
        // but alive and that Destroy removed it; None leaves it active.
        Assert.Equal(end == PlayFrameEndType.Disable, go != null && !go.activeSelf);
        Assert.Equal(end == PlayFrameEndType.Destroy, go == null);
    }

    [Fact]
    public void MissionBaseSortsItsObjectsByNameAndHidesThem()
    {
        StartGame();
        MissionBase mission = Engine.Build<Mission1>();
        mission.m_MissionObjects = new[] { "Shelf", "Door", "Board" }.Select(n => Engine.Build<MissionItem>(n).gameObject).ToArray();
        mission.Sort();
        // Shelf, Door, Board sort by name to Board, Door, Shelf.
        Assert.Equal(new[] { "Board", "Door", "Shelf" }, mission.m_MissionObjects.Select(g => g.name));
        mission.Hide();
        MissionItem item = mission.m_MissionObjects[0].GetComponent<MissionItem>();
        Assert.True(Hidden(item.m_MissionImage) && Hidden(item.m_Text));
        // ShowImage on a hidden image needs 1.1 seconds before it counts as shown.
        item.m_MissionImage.ShowImage();
        Engine.Advance(1.1f);
        Assert.True(Shown(item.m_MissionImage));
    }
}
