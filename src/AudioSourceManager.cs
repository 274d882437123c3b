/*
 * Keeps audio entries keyed by ID in a Hashtable and answers two kinds of lookup. For preload
 * lists, AudioPreloadList maps a key to an AudioKeyList of entry IDs and returns each entry's file
 * path. For category queries, a reverse index maps "type,category,subcategory" to IDs. Both
 * managers are reached through static instance fields, which must hold objects before these calls.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class AudioKeyList
{
    public string stageName;
    public ArrayList audioSourceKeyList;
}

public class AudioPreloadList
{
    public Hashtable audioPreloadList;
    public static AudioPreloadList instance;

    /// <summary>
    /// An unknown key gives an empty list; paths follow the order of the key list's IDs.
    /// </summary>
    public List<string> getAudioPreloadList(string key)
    {
        List<string> list = new List<string>();
        if (audioPreloadList.ContainsKey(key))
        {
            foreach (string entry in ((AudioKeyList)audioPreloadList[key]).audioSourceKeyList) {
                list.Add(AudioSourceManager.instance.getAudioSources(entry).filePath);
            }
        }
        return list;
    }
}

public class AudioEntry
{
    public string id;
    public string type;
    public string category;
    public string subcategory;
    public string name;
    public float volume;

    /// <summary>
    /// Uses the sound folder when type is exactly "Sound" and the BGM folder for anything else,
    /// then appends name; subcategory does not change the path.
    /// </summary>
    public string filePath
    {
        get
        {
            string path = type == "Sound" ? UtilityConfig.getAudioSoundPath() : UtilityConfig.getAudioBGMPath();
            if (subcategory != null && subcategory != string.Empty)
            {
            }

            path = path + name;
            return path;
        }
    }
}

public class AudioSourceManager
{
    public Hashtable audioSources;
    public static AudioSourceManager instance;


    private Dictionary<string, List<string>> m_ReversedTable;
    private List<string> m_sTypeList;
    private List<string> m_sCatList;
    private List<string> m_sSubCatList;

    /// <summary>
    /// Returns null when the table is missing, and also when the ID is absent, as Hashtable's
    /// indexer does.
    /// </summary>
    public AudioEntry getAudioSources(string index)
    {
        if (audioSources != null)
            return (AudioEntry)audioSources[index];
        else
            return null;
    }

    /// <summary>
    /// Groups IDs by type, category and subcategory joined with commas. Null parts join as empty
    /// text, so an entry with type "Sound", category "UI" and no subcategory goes under
    /// "Sound,UI,". The three lists collect distinct values, null included.
    /// </summary>
    private void CreateReversedTable()
    {
        if (m_ReversedTable == null)
            m_ReversedTable = new Dictionary<string, List<string>>();
        else
            m_ReversedTable.Clear();

        m_sTypeList = new List<string>();
        m_sCatList = new List<string>();
        m_sSubCatList = new List<string>();
        foreach (DictionaryEntry fdict in audioSources)
        {
            AudioEntry entry = (AudioEntry)fdict.Value;

            if (!m_sTypeList.Contains(entry.type))
                m_sTypeList.Add(entry.type);

            if (!m_sCatList.Contains(entry.category))
                m_sCatList.Add(entry.category);

            if (!m_sSubCatList.Contains(entry.subcategory))
                m_sSubCatList.Add(entry.subcategory);

            string key = entry.type + "," + entry.category + "," + entry.subcategory;
            if (!m_ReversedTable.ContainsKey(key)) {
                List<string> tmplist = new List<string>();
                tmplist.Add(entry.id);
                m_ReversedTable.Add(key, tmplist);
            } else {
                List<string> tmplist = m_ReversedTable[key];
                tmplist.Add(entry.id);
                m_ReversedTable.Remove(key);
                m_ReversedTable.Add(key, tmplist);
            }                
        }
    }

    /// <summary>
    /// The index is built on the first query only, so entries added to audioSources later are not
    /// found. A null or an empty subcat both match "Sound,UI,". An unmatched key returns a new
    /// empty list; a match returns the stored list itself.
    /// </summary>
    public List<string> getAudioInCategory(string type, string category, string subcat)
    {
        if (m_ReversedTable == null)
        {
            CreateReversedTable();
        }

        string key = type + "," + category + "," + subcat;
        if (m_ReversedTable.ContainsKey(key)) {
            return m_ReversedTable[key];
        }
        else
        {
            return new List<string>();
        }
    }
}
