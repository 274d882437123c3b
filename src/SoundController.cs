/*
 * Keeps local audio packs in step with the configured versions, and loads or unloads each game's
 * audio in AudioManager. SetDonwLoadInfo reads the local AudioList.json and queues every
 * configured pack that is missing or older. It then fetches the remote list and downloads the
 * queued .7z packs one by one through coroutine callbacks. A worker thread unpacks one archive at
 * a time, and a checker thread polls it. The fetched list is written locally only when no pack
 * failed. The main thread and both worker threads share th, DepressStatus, m_DownzipList and the
 * status flags.
 */
using System.Linq;
using Sirenix.Serialization;
using System.IO;
using System;
using System.Collections.Generic;
using System.Threading;
using LandatraLibrary;
using System.Security.Cryptography;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One entry of AudioList.json: a pack name and its version number.
/// </summary>
public class AudioList
{
    public string file
    {
        get;
        set;
    }
    public int versions
    {
        get;
        set;
    }
}
public class AudioDataControler
{
    private static AudioDataControler m_instance;
    private int SevenZipDownloadTimes = 0;  // 重新下載
    private int AudioJson_DownLoadTimes = 0;
    /// <summary>
    /// Packs and the local list live here; Temp_SavePath is the copy target used by MoveFileToTemp.
    /// </summary>
    private string SavePath = Application.persistentDataPath + "/Audio/";
    private string Temp_SavePath = Application.streamingAssetsPath + "/Audio/";
    private Dictionary<string, int> m_DicAudioSevenZip = new Dictionary<string, int>();
    /// <summary>
    /// Index of the next pack to download in m_DownzipList; it equals the list count once every
    /// pack is downloaded.
    /// </summary>
    private int m_Zip_num = 0;
    private string FTPDownLoadPath = string.Empty;
    private string m_MD5 = string.Empty;
    public bool IsDepress = false;
    private bool IsReloading = false;
    /// <summary>
    /// The remote list is held in memory and written only after every pack is unpacked, so the
    /// local versions do not move ahead of the files.
    /// </summary>
    private byte[] m_AudioListBytes = null;
    private bool m_PackFailed = false;

    /// <summary>
    /// Single-element array passed to the unpacker for its progress.
    /// </summary>
    public int[] progress = new int[1];
    public bool IsStartloading = false;

    Thread th = null, th_CheckDepress = null;
    /// <summary>
    /// Names of the packs to fetch. The front entry is the one being unpacked, and entries leave
    /// from the front as each unpack ends.
    /// </summary>
    private List<string> m_DownzipList = new List<string>();
    /// <summary>
    /// Maps a game name to whether its audio is currently loaded in AudioManager.
    /// </summary>
    private Dictionary<string, bool> HallAudioDic = new Dictionary<string, bool>();

    //檢查Md5
    private System.Security.Cryptography.HashAlgorithm algorithm
           = System.Security.Cryptography.MD5.Create();
    /// <summary>
    /// Written by the unpack thread; CheckDepress reads 1 as success.
    /// </summary>
    private int DepressStatus;
    private int Audio_DepressTimes;

    public static AudioDataControler Instance
    {
        get
        {
            // Created lazily on first access, with no lock; the setter can replace the instance.
            if (m_instance == null)
            {
                m_instance = new AudioDataControler();
                m_instance.init();
            }
            return m_instance;
        }
        set
        {
            m_instance = value;
        }
    }

    private void init()
    {
        SevenZipDownloadTimes = 0;
        AudioJson_DownLoadTimes = 0;
    }

    #region LoadMethod
    public void SetDonwLoadInfo()
    {
        // Stops a second run while one is in progress; the flag is cleared when nothing is queued
        // or when CheckDepress finishes.
        if (IsStartloading) return;
        IsStartloading = true;
        m_Zip_num = 0;
        m_AudioListBytes = null;
        m_PackFailed = false;
        Debuger.Log("ppath: " + SavePath);
        if (!FileMethod.DirectoryExists(Application.persistentDataPath + "/Audio"))
        {
            FileMethod.DirectoryCreateDirectory(Application.persistentDataPath + "/Audio");
        }

        FTPDownLoadPath = getDonLoadPath();
        ReadLocalAudioList();
    }

    void ReadLocalAudioList()
    {
        string audioJsonString=string.Empty;

        // A missing file leaves the string empty. Then, as when the JSON fails to parse, audioList
        // stays empty and every configured pack is queued.
        if (FileMethod.FileExists(SavePath + "AudioList.json"))
        {
            audioJsonString = FileMethod.FileReadAllText(SavePath + "AudioList.json");
        }
        List<AudioList> audioList = new List<AudioList>();
        if (ReadJson<List<AudioList>>(audioJsonString)!=null)
            audioList = ReadJson<List<AudioList>>(audioJsonString);
        CompareItemList(audioList);
    }

    string getDonLoadPath()
    {
        string downloadPath = string.Empty;
        // FORMAL uses the release URL only for a FORMAL_QA release; any mode not listed leaves the
        // path empty.
        switch (UtilityConfig.GetGameSetting().e_LinkMode)
        {
            case LinkMode.ALPHA:
                downloadPath = UtilityConfig.ASSETBUNDLE_URL_ALPHA + "Audio/";
                break;
            case LinkMode.BETA:
                downloadPath = UtilityConfig.ASSETBUNDLE_URL_BETA + "Audio/";
                break;
            case LinkMode.FORMAL:
                if (UtilityConfig.GetGameSetting().e_GameRelease == GameRelease.FORMAL_QA)
                    downloadPath = UtilityConfig.ASSETBUNDLE_URL_RELEASE + "Audio/";
                else
                    downloadPath = UtilityConfig.ASSETBUNDLE_URL_FORMAL + "Audio/";
                break;
        }
        return downloadPath;
    }

    void getAudioListJson(WWW www)
    {
        try
        {
            // A transport error, an empty body or an exception each lead to another request; only
            // a good response stores the bytes.
            if (www.error != null)
            {
                Debuger.LogError(string.Format("Load AudioList error. path = {0}, error = {1}", www.url, www.error));
                ReLoadAudioListJson();
                return;
            }
            if (string.IsNullOrEmpty(www.text))
            {
                Debuger.LogError(www.url + "AudioList.json沒有內容");
                ReLoadAudioListJson();
                return;
            }
            m_AudioListBytes = www.bytes;
        }
        catch (System.Exception e)
        {
            Debuger.LogError(e.ToString());
            Debuger.LogError(e.Message);
            ReLoadAudioListJson();
        }
    }

    void ReLoadAudioListJson()
    {
        // After more than 3 retries, the list is not saved and the running packs carry on.
        if (AudioJson_DownLoadTimes > 3)
        {
            Debuger.LogError("AudioList.json download failed");
            AudioJson_DownLoadTimes = 0;
            return;
        }
        Debuger.Log("重新下載AudioList.json");
        DownLoadAudioList();
        AudioJson_DownLoadTimes++;
    }

    /// <summary>
    /// A configured pack is queued when the local version is below the configured one, or when
    /// it is missing from the local list. Local entries absent from the config are not queued.
    /// </summary>
    void CompareItemList(List<AudioList> audioList)
    {
        // Maps each pack name to its required version. For example, config {"bgm": 3} with a local
        // "bgm" at version 2 queues it; at version 3 it is skipped.
        Dictionary<string, int> dicAudioSevenZip = AudioTable_AMFConfig.instance.getDicAudioSevenZip;

        if (audioList == null|| audioList.Count==0)
        {
            foreach (var item in dicAudioSevenZip)
            {
                m_DownzipList.Add(item.Key);
            }
        }
        else
        {
            foreach (var item in dicAudioSevenZip)
            {
                AudioList local = audioList.FirstOrDefault(a => a != null && a.file == item.Key);
                if (local == null || local.versions < item.Value)
                {
                    m_DownzipList.Add(item.Key);
                }
            }
        }
        // The list fetch and the pack downloads run side by side; the list bytes are stored
        // whenever its callback arrives.
        DownLoadAudioList();
        StartDownLoadSevenZip();
    }

    void DownLoadAudioList()
    {
        Debuger.Log("開始下載AudioList.json");
        // The current time is appended as a query, so each request URL differs.
        if (UIManager.instance.IsUIExist<LoadingUI>())
            Methods.LoadingStartCoroutineWWW(FTPDownLoadPath + "AudioList.json" + "?p=" + DateTime.Now.ToFileTimeUtc(), getAudioListJson);
        else
            Methods.StartCoroutineWWW(FTPDownLoadPath + "AudioList.json" + "?p=" + DateTime.Now.ToFileTimeUtc(), getAudioListJson);
    }


    /// <summary>
    /// 開始下載7Z
    /// </summary>
    private void StartDownLoadSevenZip()
    {
        // Called again after each download. While m_Zip_num is below the count it fetches the pack
        // at that index; once they match, it starts the checker thread.
        if (m_DownzipList.Count > 0)
        {
            if (m_Zip_num == m_DownzipList.Count)
            {
                IsDepress = true;
                // Only one checker thread runs per pass; CheckDepress clears this field when it
                // ends.
                if (th_CheckDepress != null) return;
                th_CheckDepress = new Thread(() =>
                {
                    // Busy-loops until CheckDepress sets IsDepress to false.
                    while (IsDepress)
                    {
                        CheckDepress();
                    }
                });
                th_CheckDepress.Start();
            }
            else
            {
                if (UIManager.instance.IsUIExist<LoadingUI>())
                    Methods.LoadingStartCoroutineWWW(FTPDownLoadPath + m_DownzipList[m_Zip_num] + ".7z", getSevenZip);
                else
                    Methods.StartCoroutineWWW(FTPDownLoadPath + m_DownzipList[m_Zip_num] + ".7z", getSevenZip);
            }
            Debuger.Log("IsDepress :"+IsDepress);
        }
        else
        {
            IsStartloading = false;
        }
    }

    private void getSevenZip(WWW www)
    {
        try
        {
            // On a download error the remaining packs are dropped and the packs already
            // downloaded are unpacked.
            if (www.error != null)
            {
                Debuger.LogError(www.error);
                m_PackFailed = true;
                // For example, with 5 packs queued and index 2 failing, indexes 2–4 are dropped;
                // the count becomes 2, equal to m_Zip_num, so the checker starts.
                m_DownzipList.RemoveRange(m_Zip_num, m_DownzipList.Count - m_Zip_num);
                StartDownLoadSevenZip();
                return;
            }
            Debuger.Log("Down Load Ready");
            FileWriteAllBytes(SavePath + m_DownzipList[m_Zip_num] + ".7z", www.bytes);
            www.Dispose();
            www = null;

            if (th == null)
            {
               
                // The first successful download starts unpacking the front pack while later packs
                // are still downloading; CheckDepress starts each later unpack.
                DecompressThStart(SavePath + m_DownzipList[0] + ".7z", SavePath );
            }
            m_Zip_num++;
            StartDownLoadSevenZip();
        }
        catch (System.Exception e)
        {
            Debuger.LogError(e.ToString());
            Debuger.LogError(e.Message);
        }
    }
    /// <summary>
    /// 檢查解壓縮
    /// </summary>
    private void CheckDepress()
    {
        if (IsDepress)
        {
            // Waits while an unpack is running or none has started, so DepressStatus is only read
            // after the worker ends.
            if (th == null || th.IsAlive)
                return;

            if (m_DownzipList.Count > 0)
            {
                // A failed pack is unpacked again while the retry count is 0, 1 or 2; after that
                // it is marked failed and skipped.
                if (DepressStatus != 1 && Audio_DepressTimes < 3)
                {
                    Debuger.LogError("解壓縮失敗，狀態 : " + DepressStatus+ "FileName : " + m_DownzipList[0]+".7z");
                    Audio_DepressTimes++;
                    DecompressThStart(SavePath + m_DownzipList[0] + ".7z", SavePath);
                }
                else
                {
                    if (DepressStatus != 1)
                        m_PackFailed = true;
                    // The archive is deleted after a success or a final failure; then the front
                    // entry is removed and the next unpack begins.
                    if (FileMethod.FileExists(SavePath + m_DownzipList[0] + ".7z"))
                    {
                        FileMethod.FileDelete(SavePath + m_DownzipList[0] + ".7z");
                    }
                    Audio_DepressTimes = 0;
                    m_DownzipList.Remove(m_DownzipList[0]);
                    if (m_DownzipList.Count == 0)
                    {
                        // The next loop pass sees the empty list and takes the branch that writes
                        // the list and resets the state.
                        return;
                    }
                    DecompressThStart(SavePath + m_DownzipList[0] + ".7z", SavePath);
                }
            }
            else
            {
                // The list is written only if no pack failed and its bytes have arrived.
                if (!m_PackFailed && m_AudioListBytes != null)
                    FileWriteAllBytes(SavePath + "AudioList.json", m_AudioListBytes);
                // Clearing these fields ends the checker loop and lets a later SetDonwLoadInfo
                // start a new run.
                th = null;
                th_CheckDepress = null;
                IsDepress = false;
                IsReloading = false;
                IsStartloading = false;
            }
        }
    }
    /// <summary>
    /// 呼叫Hall層Audio初始化
    /// </summary>
    public void LoadAudio(string gameName, Action onEnd = null)
    {
        // Every early exit still calls onEnd, so callers always get their callback.
        if (string.IsNullOrEmpty(gameName))
        {
            if (onEnd != null)
                onEnd();
            return;
        }

        List<int> audioList = AudioTable_AMFConfig.instance.getGamehallAudioList(gameName);
        if (audioList == null)
        {
            Debuger.LogError("This Game AudioList is null : " + gameName);
            if (onEnd != null)
                onEnd();
            return;
        }

        // A game already marked loaded is not added again. Otherwise it is marked loaded before
        // AddNewItemList, which receives onEnd.
        if (HallAudioDic.ContainsKey(gameName))
        {
            if (HallAudioDic[gameName])
            {
                Debuger.Log(gameName + "的Audio 已經加載");
                if (onEnd != null)
                    onEnd();
                return;
            }
            else
                HallAudioDic[gameName] = true;
        }
        else
        {
            HallAudioDic.Add(gameName, true);
        }

        AudioManager.instance.AddNewItemList(audioList, onEnd);
    }

    public void UnLoadAudio()
    {
        string gameName = User.instance.GameName;
        // The lobby's audio is never unloaded here.
        if (gameName == "Lobby")
        {
            return;
        }
        if (string.IsNullOrEmpty(gameName))
        {
            return;
        }
        List<int> audioList = AudioTable_AMFConfig.instance.getGamehallAudioList(gameName);
        if (audioList == null)
        {
            return;
        }
        if (HallAudioDic.ContainsKey(gameName))
        {
            if (!HallAudioDic[gameName])
            {
                Debuger.Log(gameName + "的Audio 已經卸載");
                return;
            }
        }
        else
        {
            // A game never loaded is recorded as unloaded and nothing is removed.
            HallAudioDic.Add(gameName, false);
            Debuger.Log(gameName + "的Audio 已經卸載");
            return;
        }

        // Each configured clip is removed by its name, then assets no longer referenced are
        // released.
        for (int i = 0; i < audioList.Count; i++)
        {
            AudioInfo audioInfo = AudioTable_AMFConfig.instance.getAudioItemData(audioList[i]);
            AudioManager.instance.RemoveItem(audioInfo.getAudioName());
        }
        HallAudioDic[gameName] = false;
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Method
    void FileWriteAllBytes(string pth, byte[] fileBytes)
    {
        FileMethod.FileWriteAllBytes(pth, fileBytes);
    }
    /// <summary>
    /// On a parse exception it logs and returns default(T), which is null for lists.
    /// </summary>
    T ReadJson<T>(string value)
    {
        try
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
        catch (System.Exception e)
        {
            Debuger.LogError(e.ToString());
            Debuger.LogError(e.Message);
            Debuger.LogError("JSON解析錯誤");
            return default(T);
        }
    }
    #endregion

    #region 解壓縮相關
    void DecompressThStart(string filePth, string targetPth)
    {
        // Reset to 0 before each run so a result from the previous pack is not reused.
        DepressStatus = 0;
        th = new Thread(() =>
        {
            DepressStatus = lzma.doDecompress7zip(filePth, targetPth, progress, true, true, null, null);
        });
        th.Start();
    }
    #endregion

    #region move File To Tmep or User
    private void MoveFileToTemp()
    {
        Debuger.Log("----------------move Audio File To Temp-----------------");
        if (FileMethod.DirectoryExists(SavePath))
        {
            string[] files = FileMethod.DirectoryGetFiles(SavePath);
            for (int i = 0; i < files.Length; i++)
            {
                // The file name is taken by stripping the directory prefix, and existing copies
                // are overwritten.
                string _fileName = files[i].Replace(SavePath, "");
                FileMethod.FileCopy(files[i], Temp_SavePath + _fileName, true);
            }
        }
    }
    private void MoveTempFileToUser()
    {
        Debuger.Log("----------------move Audio File To User-----------------");
        if (!FileMethod.FileExists(SavePath))
        {
            FileMethod.DirectoryCreateDirectory(SavePath);
        }
        if (FileMethod.DirectoryExists(Temp_SavePath))
        {
            string[] files = FileMethod.DirectoryGetFiles(Temp_SavePath);
            for (int i = 0; i < files.Length; i++)
            {
                string _fileName = files[i].Replace(Temp_SavePath, "");
                FileMethod.FileCopy(files[i], SavePath + _fileName, true);
            }
        }
    }

    private void ShowMessageWindow()
    {
        var _message = UIManager.instance.GetUI<MessageBoxUI>();
        var _string = StringTable_AMFConfig.instance.GetString(8000199);
        _message.ShowSystemWindow(_string, MessageBoxType.BOX_OK, null, null, null, null, false, null, true, 7, 548);
    }
    #endregion
}
