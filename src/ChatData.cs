/*
 * Serializable chat tables: NPC name ids and sprites, plus lines each holding an NPC index and
 * text id.
 */
using UnityEngine;

[System.Serializable]
public class ChatDatas
{
    public string[] m_NPCNamesId;
    public Sprite[] m_NPCSprites;
    public ChatData[] m_NPCChatData;
}

[System.Serializable]
public class ChatData
{
    public int m_NPCIndex;
    public string m_NPCTextId;
}
