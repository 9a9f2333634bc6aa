/*
 * Loads the localized text table from the LanguageText resource and keeps the column for the
 * device language in a dictionary keyed by text ID. Each LanguageInfo row holds one string per
 * supported language, in the index order that GetNowLanguage returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LanguageInfos
{
    public LanguageInfo[] Infos;
}

[Serializable]
public class LanguageInfo
{
    public string ID;
    public string[] Texts;


}
public class LanguageManager : MonoBehaviour
{
    LanguageInfos m_infos;

    public static LanguageManager Instance { get; private set; }

    Dictionary<string, string> m_nowLangDic = new Dictionary<string, string>();
    public void Init()
    {
        Instance = this;
        TextAsset t = Resources.Load<TextAsset>("LanguageText");
        m_infos = JsonUtility.FromJson<LanguageInfos>(t.text);
        int languageIndex = GetNowLanguage();
        for (int i = 0; i < m_infos.Infos.Length; i++)
        {
            // Every ID must be unique, because Dictionary.Add throws on a duplicate, and every
            // Texts array must be long enough for the chosen index.
            m_nowLangDic.Add(m_infos.Infos[i].ID, m_infos.Infos[i].Texts[languageIndex]);
        }
    }

    public string GetText(string id)
    {
        string text = string.Empty;
        // On a miss, TryGetValue overwrites text with null, so an unknown id returns null after
        // the error is logged.
        if (!m_nowLangDic.TryGetValue(id, out text))
        {
            Debug.LogError("Language Not Found");
        }
        return text;
    }

    /// <summary>
    /// Column index: 0 for any Chinese variant, 1 to 6 for the other listed languages, and English
    /// (1) for every other language.
    /// </summary>
    int GetNowLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                return 0;
            case SystemLanguage.English:
                return 1;
            case SystemLanguage.German:
                return 2;
            case SystemLanguage.Russian:
                return 3;
            case SystemLanguage.French:
                return 4;
            case SystemLanguage.Japanese:
                return 5;
            case SystemLanguage.Korean:
                return 6;
            default:
                return 1;
        }
    }
}
