/*
 * Keeps local copies of the game's asset bundles in step with a server and loads them into
 * ResourceCenter. GetManifest fetches the platform's manifest bundle, stores its
 * AssetBundleManifest in ResourceCenter.m_manifest, clears the shared static tables and checks the
 * lobby bundle. DownloadMainfastAndCheck reads that manifest's hash for one bundle, records the
 * prefab names listed in the bundle's server .manifest, and sets AssetBundleIsNewest by comparing
 * that hash with the one in the local .manifest. DownloadAssetBundle runs SaveAndDownload on
 * ResourceCenter's coroutine host. There a stale bundle and its .manifest are fetched with
 * WebClient into persistentDataPath while the coroutine polls AssetBundlePercent, which the
 * WebClient callbacks fill, and an up-to-date bundle can then be loaded into
 * ResourceCenter.assetBundleTable. CleanDownloadABQueue stops this work and unloads every bundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ComponentModel;
public class AssetBundleManger : InstanceMaker<AssetBundleManger>
{
    /// <summary>
    /// Progress from 0 to 1 of the current target bundle. The download progress callback writes it
    /// for the bundle named by m_TargetDownloadAB, and so does the LoadFromFileAsync loop. It is
    /// read through LoadProgress.
    /// </summary>
    public float PreloadABResourcePercent = 0f;//預載單獨一個AB，載入中顯示進度
    /// <summary>
    /// Coroutine host for SaveAndDownload; CleanDownloadABQueue calls StopAllCoroutines on it,
    /// which also stops any other coroutine it runs.
    /// </summary>
    private ResourceCenter rc = ResourceCenter.instance;
    /// <summary>
    /// Writable folder holding each bundle file and its .manifest. It ends with "/", so file names
    /// are appended by plain concatenation.
    /// </summary>
    private static string DownloadPath = Application.persistentDataPath + "/" + "AssetBundle" + "/";
    /// <summary>
    /// In the Windows editor each finished download is copied here, and HandleFile copies this
    /// folder's files back into DownloadPath.
    /// </summary>
    private static string Download_TempPath = Application.streamingAssetsPath + "/" + "AssetBundle" + "/";

    /// <summary>
    /// Keyed by bundle name. DownloadMainfastAndCheck fills it with Add, so it can check a given
    /// name only once between clears; a second check of the same name throws ArgumentException.
    /// </summary>
    public static Dictionary<string, bool> AssetBundleIsNewest = new Dictionary<string, bool>();
    /// <summary>
    /// Keyed by file name, either the bundle name or the name plus ".manifest". Values run 0 to 1
    /// during a download and are set to 99 when a download fails.
    /// </summary>
    public static Dictionary<string, float> AssetBundlePercent = new Dictionary<string, float>();
    /// <summary>
    /// Keyed by bundle name, holding the server manifest hash. It is filled with Add and cleared
    /// only by GetManifest.
    /// </summary>
    private static Dictionary<string, string> assetBunleHashList = new Dictionary<string, string>();
    public static bool isDownLoading = false;

    /// <summary>
    /// Set only when a download is also meant to be loaded into memory; the progress callback
    /// mirrors this bundle's progress into PreloadABResourcePercent.
    /// </summary>
    private static AssetBundleSource m_TargetDownloadAB;


    /// <summary>
    /// Looked up from UIManager on every access rather than cached.
    /// </summary>
    private static LoadingUI loadingUI
    {
        get { return UIManager.instance.GetUI<LoadingUI>(); }
    }

    /// <summary>
    /// Coroutine that must finish before bundles can be checked, because DownloadMainfastAndCheck
    /// reads ResourceCenter.m_manifest. The manifest bundle is named after the platform, for
    /// example ".../Android?p=..." on Android. onFinish is not called when loading fails.
    /// </summary>
    public static IEnumerator GetManifest(VoidDelegate onFinish)
    {

        string sManifest = GetBuildTarget();
        // The "?p=" value is the current UTC file time, so each request URL differs from the last
        // one and a response cached under an older URL is not reused.
        string url = UtilityConfig.getAssetBundleLink(false) + sManifest + "?p=" + System.DateTime.Now.ToFileTimeUtc();
        loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(8000237));
        Debuger.Log("Manifest asset bundle link:" + url);

        WWW ManifestWWW = new WWW(url);
        // Reports download progress to the loading UI once per frame until the request completes.
        while (!ManifestWWW.isDone)
        {
            loadingUI.HandleProgress(ManifestWWW.progress);
            yield return ManifestWWW;
        }

        // With no bundle the player gets a system box whose handlers return to login, and the
        // coroutine ends.
        if (ManifestWWW.assetBundle == null)
        {
            MessageBoxUI mb = UIManager.instance.GetUI<MessageBoxUI>();
            mb.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(8000238), MessageBoxType.BOX_OK, MessageHandler.instance.ClickBackToLogin, null, null, null, false, MessageHandler.instance.ClickBackToLogin, true, 7f, 548);
            yield break;
        }

        ResourceCenter.m_manifest = (AssetBundleManifest)ManifestWWW.assetBundle.LoadAsset("AssetBundleManifest");
        // Unload(false) releases the bundle but keeps the manifest object just loaded from it.
        ManifestWWW.assetBundle.Unload(false);

        // These tables are cleared here because DownloadMainfastAndCheck adds to them with Add,
        // which would throw on names left over from an earlier run.
        ResourceCenter.assetBundlePrefabsList.Clear();
        assetBunleHashList.Clear();
        AssetBundleIsNewest.Clear();

        AssetBundlePercent.Clear();
        Debug.Log("開始比對Hash碼...");
        string[] assetBundleNameList = ResourceCenter.m_manifest.GetAllAssetBundles();
        int assetCount = 0;

        // Only the lobby bundle is checked up front; SaveAndDownload checks any other bundle the
        // first time it is requested.
        yield return DownloadMainfastAndCheck("lobby", null);////主選單為一定要載入的模組

        loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(8000239));

        if (onFinish != null)
        {
            onFinish(null);
        }
    }

    /// <summary>
    /// Coroutine that decides whether the bundle named str is current. It needs
    /// ResourceCenter.m_manifest already set, and str must not be in assetBunleHashList or
    /// AssetBundleIsNewest yet, because both are filled with Add. A waiting spinner stays on from
    /// the start until the callback has run.
    /// </summary>
    public static IEnumerator DownloadMainfastAndCheck(string str, System.Action callBack = null)
    {
        UIManager.instance.SetWaitingUIshow(true, 0, false, 0f); //顯示轉圈

        Debug.Log("開始比對:" + str + "...");
        string hashcode = ResourceCenter.m_manifest.GetAssetBundleHash(str).ToString();
        assetBunleHashList.Add(str, hashcode);

        // The server copy of the bundle's .manifest is fetched only to collect its prefab names,
        // not to compare hashes.
        string url = UtilityConfig.getAssetBundleLink(false) + str + ".manifest" + "?p=" + System.DateTime.Now.ToFileTimeUtc();

        WWW ManifestOtherWWW = new WWW(url);
        yield return ManifestOtherWWW;
        string sText = ManifestOtherWWW != null ? ManifestOtherWWW.text : string.Empty;
        // GetPrefabsList expects an "Assets:" section in the manifest text; text without it gives
        // an empty list.
        List<string> prefabsList = GetPrefabsList(sText);

        // If a list is already stored for this name, the first one is kept.
        if (!ResourceCenter.assetBundlePrefabsList.ContainsKey(str))
        {
           ResourceCenter.assetBundlePrefabsList.Add(str, prefabsList);
        }
        

        ManifestOtherWWW = null;

        if (!AssetBundlePercent.ContainsKey(str))
        {
            AssetBundlePercent.Add(str, 0.0f);
        }

        // The name is mapped to its AssetBundleSource. Both the bundle file and its .manifest must
        // be in DownloadPath, and in RESOURCE mode the check always passes.
        if (InstanceMaker<AssetBundleManger>.Instance.CheackBundleExist(GetAeestBundleType(str)))
        {
            string path = System.IO.Path.Combine(DownloadPath, str + ".manifest");
            Debuger.Log("url:" + path);
            // The local .manifest is read from DownloadPath; the combined path above is only
            // logged.
            sText = System.IO.File.ReadAllText(DownloadPath + str + ".manifest");
            //檢查客戶端底下的的檔案fileList，是否一致可由Hash來判斷，若有不一致的檔案，就判斷為需要更新
            if (sText == string.Empty)
            {
                Debuger.Log(str + ": 無hashCode");
                AssetBundleIsNewest.Add(str, false);
            }
            else
            {
                // The hash is the 32 characters after "Hash: ". For example, with "Hash: " at
                // index 40 the hash is characters 46 to 77. If the marker is missing, IndexOf
                // gives -1 and reading starts at index 5; text too short for 32 characters makes
                // Substring throw.
                int startIndex = sText.IndexOf("Hash: ") + 6;
                string hashCodeString = sText.Substring(startIndex, 32);

                Debug.Log(hashcode == hashCodeString ? str + "已經是最新的不需要更新" : str + "需要更新");
                AssetBundleIsNewest.Add(str, hashcode == hashCodeString);
            }


        }
        else
        {
            //若客戶端子裡面都沒ＡＢ，就需要更新了
            Debug.Log(str + "不在資料夾...");
            // A missing local bundle or manifest is marked stale, so SaveAndDownload will download
            // it.
            AssetBundleIsNewest.Add(str, false);
        }

        // The callback runs before the spinner is hidden.
        if (callBack != null)
        {
            callBack();
        }

        UIManager.instance.SetWaitingUIshow(false, 0, false, 0f); //關閉轉圈圈
    }

    //檢查有沒有這個AB
    public bool CheackBundleExist(AssetBundleSource abs)
    {
        // Returns true only when the .manifest and the bundle file both exist in DownloadPath.
        if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.RESOURCE)
            return true;

        //DownloadPath(AB path)是否存在某個AB
        return System.IO.File.Exists(DownloadPath + CommonFunc.GetStringValue(abs) + ".manifest") && System.IO.File.Exists(DownloadPath + CommonFunc.GetStringValue(abs));
    }

    public bool CheackBundleVersion(AssetBundleSource abs)
    {
        if (CheackBundleExist(abs))
        {
            // Throws KeyNotFoundException if the files exist but the name was never checked by
            // DownloadMainfastAndCheck.
            return AssetBundleIsNewest[CommonFunc.GetStringValue(abs)];
        }
        else
        {
            Debuger.LogWarning("[" + CommonFunc.GetStringValue(abs) + "]: 檔案不存在");
            return false;
        }
    }

    public bool AssetBundleHasDownload(AssetBundleSource abs)
    {
        // Outside ASSET_BUNDLE mode this reports every bundle as not downloaded.
        if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE)
        {
            return CheackBundleVersion(abs);
        }
        else
        {
            return false;
        }
    }

    public bool AssetBundleResourceHasLoad(AssetBundleSource abs)
    {
        // A bundle counts as loaded only while it has an entry in ResourceCenter.assetBundleTable.
        return ResourceCenter.assetBundleTable.ContainsKey(abs);
    }

    private static string GetBuildTarget()
    {
        string result = string.Empty;
        // Any platform not listed, including the other editors, gives an empty name, so the
        // manifest URL has no file name.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                result = "Android";
                break;
            case RuntimePlatform.WindowsEditor:
                result = "PC";
                break;
            case RuntimePlatform.IPhonePlayer:
                result = "IOS";
                break;
        }
        return result;
    }

    /// <summary>
    /// Coroutine that downloads a stale bundle and its .manifest, then loads the bundle when
    /// LoadtoMemory is set. onFinishDownload(null) runs only when the bundle ends up current; after
    /// a failed download or a failed load it is not called.
    /// </summary>
    IEnumerator SaveAndDownload(AssetBundleSource abs, VoidDelegate onFinishDownload, bool LoadtoMemory)
    {
        //若AB檔不存在，或是發現Manifest更新了就需要重新下載
        Debug.Log(CommonFunc.GetStringValue(abs) + "收到載入請求....");
        // Outside ASSET_BUNDLE mode the name must already be in AssetBundleIsNewest, because the
        // next step indexes it directly.
        if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE && !AssetBundleIsNewest.ContainsKey(CommonFunc.GetStringValue(abs)))
            //DownloadMainfastAndCheck函式，客戶端的檔案fileList與最新的ResourceCenter.m_manifest中的Hash進行比對
        {
            yield return DownloadMainfastAndCheck(CommonFunc.GetStringValue(abs));
        }

        if (AssetBundleIsNewest[CommonFunc.GetStringValue(abs)] == false)
        {
            isDownLoading = true;
            AssetBundlePercent[CommonFunc.GetStringValue(abs)] = 0.0f;

            if (LoadtoMemory)
            {
                m_TargetDownloadAB = abs;
            }

            Debug.Log(CommonFunc.GetStringValue(abs) + "需要下載..");

            // A copy of this bundle already in memory is fully unloaded before its file is
            // overwritten.
            if (ResourceCenter.assetBundleTable.ContainsKey(abs) && ResourceCenter.assetBundleTable[abs] != null)
            {
                ResourceCenter.assetBundleTable[abs].Unload(true);
                ResourceCenter.assetBundleTable.Remove(abs);
            }

            string url = UtilityConfig.getAssetBundleLink(false) + CommonFunc.GetStringValue(abs);
            Debuger.Log("下載目標路徑： " + url);
            loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(8000240));
            if (!Directory.Exists(DownloadPath))
            {
                Directory.CreateDirectory(DownloadPath);
            }

            //檔案下載
            WebClient PredownloadABWWW = new WebClient();
            // Registered so CleanDownloadABQueue can cancel the client; it stays in the list after
            // it finishes until that method clears it.
            WebClientList.Add(PredownloadABWWW);

            // Each handler factory captures the file name, so several downloads can report into
            // AssetBundlePercent at the same time.
            PredownloadABWWW.DownloadFileCompleted += DownloadFileCompleted(CommonFunc.GetStringValue(abs), PredownloadABWWW);
            PredownloadABWWW.DownloadProgressChanged += DownLoadProgressChanged(CommonFunc.GetStringValue(abs));
            PredownloadABWWW.Disposed += Disposed;
            PreloadABResourcePercent = 0f;//每次下載前歸零
            PredownloadABWWW.DownloadFileAsync(new System.Uri(url), DownloadPath + CommonFunc.GetStringValue(abs));

            // The loop ends at 1 when the callback reports 100 percent. It also ends when a failed
            // download sets the value to 99.
            while (AssetBundlePercent[CommonFunc.GetStringValue(abs)] < 1f)
            {
                if (LoadtoMemory)
                {
                    loadingUI.HandleProgress(LoadProgress);
                    //只有當有需要真正去載入AB到記憶體時，才需要紀錄目標
                }
                // Yielding a WebClient gives Unity nothing it can wait on, so the loop resumes on
                // the next frame.
                yield return PredownloadABWWW;
            }
            yield return null;


            //下載Manifest資訊
            PredownloadABWWW = new WebClient();

            PredownloadABWWW.DownloadFileCompleted += DownloadFileCompleted(CommonFunc.GetStringValue(abs) + ".manifest", PredownloadABWWW);
            // Progress for the manifest is stored under name + ".manifest", which the loop below
            // reads.
            AssetBundlePercent[CommonFunc.GetStringValue(abs) + ".manifest"] = 0.0f;
            PredownloadABWWW.DownloadProgressChanged += DownLoadProgressChanged(CommonFunc.GetStringValue(abs) + ".manifest");
            PredownloadABWWW.Disposed += Disposed;
            PreloadABResourcePercent = 0f;//每次下載前歸零
            PredownloadABWWW.DownloadFileAsync(new System.Uri(url + ".manifest"), DownloadPath + CommonFunc.GetStringValue(abs) + ".manifest");

            while (AssetBundlePercent[CommonFunc.GetStringValue(abs) + ".manifest"] < 1f)
            {
                if (LoadtoMemory)
                {
                    loadingUI.HandleProgress(LoadProgress);
                    //只有當有需要真正去載入AB到記憶體時，才需要紀錄目標
                }
                yield return PredownloadABWWW;
            }
            yield return null;


            // A failed bundle or manifest download sets 99; any value of 99 or more is treated as a
            // failed download.
            if (AssetBundlePercent[CommonFunc.GetStringValue(abs)] >= 99f || AssetBundlePercent[CommonFunc.GetStringValue(abs) + ".manifest"] >= 99f)//AB下載時將停留在99% 直到下載manifest完畢才轉為100% 若保持為99% 則判定下載失敗
            {
                UIManager.instance.GetUI<MessageLineUI>().MessagLineShow(StringTable_AMFConfig.instance.GetString(8000241), true);//載入失敗 請檢查網路是否安全連線
                // The bundle stays marked stale, so the next request downloads it again.
                AssetBundleIsNewest[CommonFunc.GetStringValue(abs)] = false;
            }
            else //合併manifest和AB時，會再重新下一次把最新的hash code反寫入
            {
                // Remove then Add makes the entry true whether or not the key already exists.
                AssetBundleIsNewest.Remove(CommonFunc.GetStringValue(abs));
                AssetBundleIsNewest.Add(CommonFunc.GetStringValue(abs), true);    
            }
            isDownLoading = false;
        }

        if (AssetBundleIsNewest[CommonFunc.GetStringValue(abs)]) //檔案是最新的就直接載入
        {
            if (LoadtoMemory)
            {
                loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(8000242));
                // A short pause, presumably so the loading tip can show before loading starts.
                yield return new WaitForSeconds(0.1f);

                Debug.Log(CommonFunc.GetStringValue(abs) + "..載入到記憶體中");

                if (ResourceCenter.assetBundleTable.ContainsKey(abs))
                {
                    Debug.Log(CommonFunc.GetStringValue(abs) + "..有殘留的AB  先清除在進行載入");
                    ResourceCenter.assetBundleTable[abs].Unload(true);
                    ResourceCenter.assetBundleTable.Remove(abs);
                }

                // Loads from the downloaded file in DownloadPath, not from the server.
                AssetBundleCreateRequest asset = AssetBundle.LoadFromFileAsync(Path.Combine(DownloadPath, CommonFunc.GetStringValue(abs)));
                while (!asset.isDone)
                {
                    loadingUI.HandleProgress(asset.progress);
                    PreloadABResourcePercent = asset.progress;
                    yield return null;
                }
                yield return asset;

                // An unreadable bundle has both of its files deleted, so the next existence check
                // fails and a new download is forced.
                if (asset.assetBundle == null)
                {
                    //刪除剛剛的檔案
                    File.Delete(DownloadPath + CommonFunc.GetStringValue(abs));
                    File.Delete(DownloadPath + CommonFunc.GetStringValue(abs) + ".manifest");//刪除檔名列表
                    Debug.Log(CommonFunc.GetStringValue(abs) + "檔案不完整，刪除列表與檔案重新下載");
                    MessageBoxUI mb = UIManager.instance.GetUI<MessageBoxUI>();
                    mb.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(8000243), MessageBoxType.BOX_OK, MessageHandler.instance.ClickBackToLogin, null, null, null, false, MessageHandler.instance.ClickBackToLogin, true, 7f, 548);
                    yield break;
                }

                ResourceCenter.assetBundleTable.Add(abs, asset.assetBundle);
            }
            // Also runs when LoadtoMemory is false, so a preload finishes once the files are
            // current.
            onFinishDownload(null);

        }
    }

    private void Disposed(object sender, System.EventArgs e)
    {
        Debuger.Log("Disposed " + e.ToString());
    }

    /// <summary>
    /// Builds a progress handler for one file. It turns the 0 to 100 percentage into 0 to 1, so 45
    /// becomes 0.45.
    /// </summary>
    System.Net.DownloadProgressChangedEventHandler DownLoadProgressChanged(string fileName)
    {
        System.Net.DownloadProgressChangedEventHandler value = (object sender, System.Net.DownloadProgressChangedEventArgs e) =>
        {
            AssetBundlePercent[fileName] = (float)e.ProgressPercentage / 100.0f;
            if (fileName == CommonFunc.GetStringValue(m_TargetDownloadAB))
            {
                PreloadABResourcePercent = AssetBundlePercent[fileName];
            }
        };
        return value;
    }

    /// <summary>
    /// Builds a completion handler for one file. On success in the Windows editor the file is also
    /// copied into Download_TempPath. On error the partial file is deleted and its progress is set
    /// to 99, which ends the waiting loop in SaveAndDownload. Either way the client is cancelled
    /// and disposed.
    /// </summary>
    public System.ComponentModel.AsyncCompletedEventHandler DownloadFileCompleted(string filename, System.Net.WebClient client)
    {
        System.ComponentModel.AsyncCompletedEventHandler value = (object sender, System.ComponentModel.AsyncCompletedEventArgs e) =>
        {
            string fileNameBackup = filename;

            if (e.Error == null)
            {
                Debuger.Log("[" + filename + "]下載完成..");

                //如果是開啟熱更新，PC端下載的檔案都會在可讀取位置，如果是AndroidBuild包，檔案會在可寫入位置
                if (Application.platform == RuntimePlatform.WindowsEditor)/////切記切記，一定要BUILD出來客戶端後，在Assets>>EditorTools或是使用Build功能表上的開啟路徑，切記切記
                {
                    if (!Directory.Exists(Download_TempPath))
                    {
                        Directory.CreateDirectory(Download_TempPath);
                    }
                    File.Copy(DownloadPath + filename, Download_TempPath + filename, true);
                }

            }
            else
            {
                if (File.Exists(DownloadPath + filename))
                {
                    File.Delete(DownloadPath + filename);
                }
                if (AssetBundlePercent.ContainsKey(filename))
                {
                    AssetBundlePercent[filename] = 99f;//若AB下載當掉的話就不整包重新下載 一樣停止在99% 讓玩家去判斷要不要等網路恢復 還是用其他網路
                }
                Debuger.LogError("[" + filename + "]下載失敗，重新下載..  失敗原因: " + e.Error.ToString() + "  使用者狀態:" + (e.UserState != null ? e.UserState.ToString() : string.Empty));
            }

            client.CancelAsync();
            client.Dispose();
            // This clears only the captured variable; the caller's reference is unaffected.
            client = null;
        };
        return value;
    }

    /// <summary>
    /// 下載AssetBundle并加載
    /// </summary>
    /// <param name="abs">AssetBundle类型</param>
    /// <param name="onFinishDownload">完成回调</param>
    /// <param name="loadtoMomery">是否加载的内存中 预加载的时候不需要加载到内存中</param>
    public void DownloadAssetBundle(AssetBundleSource abs, VoidDelegate onFinishDownload, bool loadtoMomery = true)
    {
        // Runs on rc, so a later CleanDownloadABQueue stops it.
        rc.StartCoroutine(SaveAndDownload(abs, onFinishDownload, loadtoMomery));
    }

    //取消目前正在下載的狀態
    public void CleanDownloadABQueue()
    {
        // Coroutines are stopped before clients are cancelled, so no waiting loop is left to read
        // the progress of a cancelled download.
        isDownLoading = false;
        //暫停正在進行的協同程序
        rc.StopAllCoroutines();

        //停止正在進行的下載
        for (int i = 0; i < WebClientList.Count; i++)
        {
            WebClientList[i].CancelAsync();
            WebClientList[i].Dispose();
            WebClientList[i] = null;
        }
        WebClientList.Clear();

        //卸載所有記憶體中的AB
        ResourceCenter.instance.UnloadAllAssetBundle(false);

        //如果pause 時 剛好是在 loadAB 的情況，需要把loadAB 的flag 拿掉
        if (ResourceCenter.instance.onLoadAssetBundle)
        {
            Debug.Log("偵測到載入資源時被中斷");
            // This handles the case where loading was interrupted while ResourceCenter's
            // onLoadAssetBundle was still set.
            ResourceCenter.instance.UnloadSingleAssetBundle(AssetBundleSource.MAIN);
        }
    }

    //第一個佇列  執行中的檔案資訊
    private List<WebClient> WebClientList = new List<WebClient>();
   

    /// <summary>
    /// Makes sure DownloadPath exists, then copies every file directly inside Download_TempPath
    /// into it, overwriting any copy already there. For example ".../AssetBundle/lobby" becomes
    /// DownloadPath + "lobby".
    /// </summary>
    public void HandleFile()
    {
        //可寫入大小 persistentPath
        //如果不存在則建立
        if (!Directory.Exists(DownloadPath))
        {
            Directory.CreateDirectory(DownloadPath);
        }

        //唯讀路徑存在
        if (Directory.Exists(Download_TempPath))
        {
            string[] Download_TempPathPathList = Directory.GetFiles(Download_TempPath);
            foreach (string source in Download_TempPathPathList)
            {
                string dest = source.Replace(Download_TempPath, string.Empty);

                File.Copy(source, DownloadPath + dest, true);
            }
        }
    }

    //目前下載進度  由0~1
    public float LoadProgress
    {
        get { return PreloadABResourcePercent; }
    }
    public void ResetLoadprogress()
    {
        PreloadABResourcePercent = 0f;
    }




    //給我Resource的名字，我會給切回他的Bundle類型
    public static AssetBundleSource GetBundleTypeFromResource(string sResourceName)
    {
        // Returns the first bundle, in dictionary order, whose prefab list holds the exact name,
        // or NONE. The lists are filled only by DownloadMainfastAndCheck.
        foreach (KeyValuePair<string, List<string>> list in ResourceCenter.assetBundlePrefabsList)
        {
            if (list.Value.Contains(sResourceName))
            {
                string sBundleName = list.Key;

                foreach (AssetBundleSource value in System.Enum.GetValues(typeof(AssetBundleSource)))
                {
                    if (CommonFunc.GetStringValue(value) == sBundleName)
                    {
                        return value;
                    }
                }
            }
        }
        return AssetBundleSource.NONE;
    }

    //給我Bundle的名稱，我給你對應的abs類型
    public static AssetBundleSource GetAeestBundleType(string GameType)
    {
        // An enum member name is tried first, ignoring case, so "main" gives MAIN. On failure the
        // name is matched against each member's GetStringValue text, and NONE is returned if
        // nothing matches.
        try
        {
            return (AssetBundleSource)AssetBundleSource.Parse(typeof(AssetBundleSource), GameType, true);
        }
        catch (System.Exception e)
        {
            foreach (AssetBundleSource value in System.Enum.GetValues(typeof(AssetBundleSource)))
            {
                if (CommonFunc.GetStringValue(value) == GameType)
                {
                    return value;
                }
            }
            Debuger.Log(GameType + " >>該AB不存在");
            return AssetBundleSource.NONE;
        }
    }

    /// <summary>
    /// Reads from the last "Assets:" onward and splits on "- " and line breaks. Each entry
    /// containing ".prefab" gives the text between its last "/" and its last ".prefab", so
    /// "Assets/UI/LobbyPanel.prefab" yields "LobbyPanel". An entry with no "/" starts at index 0.
    /// </summary>
    static private List<string> GetPrefabsList(string sText)
    {
        List<string> prefabsList = new List<string>();

        int startIndex = sText.LastIndexOf("Assets:");
        if (startIndex < 0)
        {
            return prefabsList;
        }
        string result = sText.Substring(startIndex);
        string[] resultArray = result.Split(new string[2] { "- ", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string s in resultArray)
        {
            if (s.Contains(".prefab"))
            {
                int assetFormatIndex = 0;

                if (s.Contains(".prefab"))
                {
                    assetFormatIndex = s.LastIndexOf(".prefab");
                }

                int assetStartIndex = s.LastIndexOf("/") + 1;
                int assetCount = assetFormatIndex - assetStartIndex;
                // A "/" after ".prefab", as in "a.prefab/x", makes the count negative; it is
                // clamped to 0 and an empty name is added.
                assetCount = assetCount < 0 ? 0 : assetCount;
                string assetNmae = s.Substring(assetStartIndex, assetCount);
                prefabsList.Add(assetNmae);
            }
        }

        return prefabsList;
    }
}
