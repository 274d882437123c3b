using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. A name plays only once it has been added, with its clip and
/// settings; each play is an AudioObject under this component's object, and one music plays at a
/// time. Sits on the scene's "Application" object, which AudioManager looks up.
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Sounds that ship with the game, under Resources; music (play type 2) has its own folder.
    /// </summary>
    private const string RESOURCES_SOUND_PATH = "Audio/Sound/";
    private const string RESOURCES_MUSIC_PATH = "Audio/BGM/";
    private const int PLAYTYPE_MUSIC = 2;

    private static AudioController s_Instance;

    private Dictionary<string, AudioCategory> m_Categories = new Dictionary<string, AudioCategory>();
    private List<AudioObject> m_AudioObjects = new List<AudioObject>();
    private AudioObject m_CurrentMusic;

    /// <summary>
    /// The sound packs that a game hall downloads are unpacked here (see AudioDataControler).
    /// </summary>
    private static string DownloadedAudioPath
    {
        get { return Application.persistentDataPath + "/Audio/"; }
    }

    private void Awake()
    {
        if (s_Instance == null)
            s_Instance = this;
    }

    private void OnDestroy()
    {
        if (s_Instance == this)
            s_Instance = null;
    }

    #region Play

    /// <summary>
    /// The sound added under this name, or null when none is.
    /// </summary>
    public static AudioCategory GetCategory(string audioName)
    {
        AudioCategory category;
        s_Instance.m_Categories.TryGetValue(audioName, out category);
        return category;
    }

    /// <summary>
    /// Plays the sound after delay seconds from startTime into its clip, at its own volume times
    /// volume; null when no sound is added under the name.
    /// </summary>
    public static AudioObject Play(string audioName, float volume, float delay, float startTime)
    {
        AudioCategory category = GetCategory(audioName);
        if (category == null)
            return null;
        return s_Instance.PlayCategory(category, volume, delay, startTime, category.isLoop);
    }

    /// <summary>
    /// Stops the music that plays and starts this one, looping. A name that has no sound (such as
    /// BGM_Stop) only stops the music, and gives null.
    /// </summary>
    public static AudioObject PlayMusic(string audioName, float volume = 1f)
    {
        if (s_Instance.m_CurrentMusic != null)
            s_Instance.m_CurrentMusic.Stop();
        s_Instance.m_CurrentMusic = null;

        AudioCategory category = GetCategory(audioName);
        if (category == null)
            return null;

        s_Instance.m_CurrentMusic = s_Instance.PlayCategory(category, volume, 0f, 0f, true);
        return s_Instance.m_CurrentMusic;
    }

    public static void Stop(string audioName)
    {
        foreach (AudioObject audioObject in s_Instance.GetAudioObjects(audioName))
        {
            audioObject.Stop();
        }
    }

    public static bool IsPlaying(string audioName)
    {
        foreach (AudioObject audioObject in s_Instance.GetAudioObjects(audioName))
        {
            if (audioObject.IsPlaying())
                return true;
        }
        return false;
    }

    private AudioObject PlayCategory(AudioCategory category, float volume, float delay, float startTime, bool loop)
    {
        GameObject go = new GameObject("AudioObject_" + category.name);
        go.transform.SetParent(transform, false);
        AudioObject audioObject = go.AddComponent<AudioObject>();
        m_AudioObjects.Add(audioObject);
        audioObject.Play(category, volume, delay, startTime, loop);
        return audioObject;
    }

    private List<AudioObject> GetAudioObjects(string audioName)
    {
        // Plays that have ended are destroyed and compare equal to null.
        m_AudioObjects.RemoveAll(o => o == null);
        return m_AudioObjects.FindAll(o => o.audioName == audioName);
    }

    #endregion

    #region Items

    /// <summary>
    /// Adds a sound under the name, replacing one added before. A local sound is the game's own,
    /// in Resources; any other is read from the downloaded packs and is added once its file is
    /// read.
    /// </summary>
    public void AddNewItem(string audioName, bool isLoop, bool isLocal, int playType, float volume)
    {
        if (isLocal)
        {
            string path = (playType == PLAYTYPE_MUSIC ? RESOURCES_MUSIC_PATH : RESOURCES_SOUND_PATH) + audioName;
            m_Categories[audioName] = new AudioCategory(audioName, Resources.Load<AudioClip>(path), isLoop, volume);
        }
        else
        {
            List<AudioCategory> items = new List<AudioCategory>();
            items.Add(new AudioCategory(audioName, null, isLoop, volume));
            StartCoroutine(LoadDownloadedItems(items, null));
        }
    }

    /// <summary>
    /// Adds the sounds of the audio table's ids from the downloaded packs, one after another; onEnd
    /// is called when all of them have been read or have failed.
    /// </summary>
    public void AddNewItemList(List<int> audioList, Action onEnd)
    {
        List<AudioCategory> items = new List<AudioCategory>();
        foreach (int audioID in audioList)
        {
            AudioInfo data = AudioTable_AMFConfig.instance.getAudioItemData(audioID);
            if (data == null)
            {
                Debuger.LogError("audioID : " + audioID + " is null");
                continue;
            }
            items.Add(new AudioCategory(data.getAudioName().Replace(".ogg", string.Empty), null, false, 1f));
        }
        StartCoroutine(LoadDownloadedItems(items, onEnd));
    }

    private IEnumerator LoadDownloadedItems(List<AudioCategory> items, Action onEnd)
    {
        foreach (AudioCategory item in items)
        {
            WWW www = new WWW("file://" + DownloadedAudioPath + item.name + ".ogg");
            yield return www;
            if (www.error != null)
            {
                Debuger.LogWarning("Load audio failed : " + item.name + ", " + www.error);
            }
            else
            {
                item.clip = www.GetAudioClip();
                m_Categories[item.name] = item;
            }
            www.Dispose();
        }

        if (onEnd != null)
            onEnd();
    }

    /// <summary>
    /// Stops the sound and forgets it; its clip is freed with the next unload of unused assets.
    /// </summary>
    public void RemoveItem(string audioName)
    {
        Stop(audioName);
        m_Categories.Remove(audioName);
    }

    #endregion
}
