using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The audio table: each sound by its audio id, the sounds that each game hall loads, and the
/// version of each downloadable 7z sound pack.
/// </summary>
public class AudioTable_AMFConfig : AMFConfigLoader
{
    private static AudioTable_AMFConfig m_instance = null;
    private Dictionary<int, AudioInfo> dicAudioInfo = new Dictionary<int, AudioInfo>();
    private Dictionary<string, List<int>> dicGamehallAudio = new Dictionary<string, List<int>>();
    private Dictionary<string, int> dicAudioSevenZip = new Dictionary<string, int>();

    private AudioTable_AMFConfig()
    {
        LoadData();
    }

    public static AudioTable_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AudioTable_AMFConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData()
    {
        LoadFromPath("AudioTableBin.bin");

        if (amfConfigData.Contains("audioMap"))
        {
            foreach (DictionaryEntry entry in (Hashtable)amfConfigData["audioMap"])
            {
                AudioInfo info = new AudioInfo();
                info.setAudioName(((Hashtable)entry.Value)["audioName"].ToString());
                dicAudioInfo.Add(Convert.ToInt32(entry.Key), info);
            }
        }

        if (amfConfigData.Contains("gamehallAudioMap"))
        {
            foreach (DictionaryEntry entry in (Hashtable)amfConfigData["gamehallAudioMap"])
            {
                List<int> audioList = new List<int>();
                foreach (object audioID in (object[])entry.Value)
                    audioList.Add(Convert.ToInt32(audioID));
                dicGamehallAudio.Add(entry.Key.ToString(), audioList);
            }
        }

        if (amfConfigData.Contains("sevenZipMap"))
        {
            foreach (DictionaryEntry entry in (Hashtable)amfConfigData["sevenZipMap"])
                dicAudioSevenZip.Add(entry.Key.ToString(), Convert.ToInt32(entry.Value));
        }
    }

    /// <summary>
    /// The sound of an audio id, or null when the table has none.
    /// </summary>
    public AudioInfo getAudioItemData(int audioID)
    {
        AudioInfo info = null;
        dicAudioInfo.TryGetValue(audioID, out info);
        return info;
    }

    /// <summary>
    /// The audio ids that a game hall loads, or null for a game with none.
    /// </summary>
    public List<int> getGamehallAudioList(string gameName)
    {
        List<int> audioList = null;
        dicGamehallAudio.TryGetValue(gameName, out audioList);
        return audioList;
    }

    /// <summary>
    /// The 7z sound packs by file name, with the version of each.
    /// </summary>
    public Dictionary<string, int> getDicAudioSevenZip
    {
        get { return dicAudioSevenZip; }
    }
}
