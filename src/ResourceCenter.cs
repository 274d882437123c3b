/*
 * Loads Unity assets from a static name-to-object cache filled from AssetBundles, or else from the
 * Resources folder, and caches player pictures as sprites. LoadABResource makes sure a bundle is
 * present, asking AssetBundleManger to download it if needed. LoadAsyncAssetBundel then loads
 * every name listed for that bundle into resourceTable. getResource and LoadAsyncAsset read that
 * table only in ASSET_BUNDLE mode and otherwise use Resources. Unloading drops the names, their UI
 * and the bundle. All tables are static and shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ResourceCenter : MonoBehaviour
    {
        public struct QueueItem
        {
            public LoadingDelegate.LoadingFinishedDelegate doneCB;
            public string resourceName;
            public object[] args;
        }

        /// <summary>
        /// Carries one Resources request from getAsyResourceByPlatform into LoadAsyncAsset.
        /// </summary>
        private struct ResourceLoadInfo
        {
            public string resourceName;
            public string completePath;
            public string extension;
            public VoidDelegate successcallback;
            public VoidDelegate failurecallback;
        }

        /// <summary>
        /// Keyed by CommonFunc.GetStringValue of an AssetBundleSource; each value lists the asset
        /// names to load from that bundle, and unloading walks the same lists.
        /// </summary>
        public static Dictionary<string, List<string>> assetBundlePrefabsList = new Dictionary<string, List<string>>();
        /// <summary>
        /// Loaded bundles by source. A key whose value is null makes LoadAsyncAssetBundel stop
        /// early.
        /// </summary>
        public static Dictionary<AssetBundleSource, AssetBundle> assetBundleTable = new Dictionary<AssetBundleSource, AssetBundle>();
        /// <summary>
        /// One flat table across all bundles, so a name listed in two bundles keeps the object
        /// loaded first.
        /// </summary>
        private static Dictionary<string, UnityEngine.Object> resourceTable = new Dictionary<string, UnityEngine.Object>();

        private static GameObject instanceObject;
        private static ResourceCenter m_instance;

        /// <summary>
        /// Finished sprites by user ID; a later download for the same ID replaces the entry.
        /// </summary>
        private static Dictionary<string, Sprite> m_PlayerSprite = new Dictionary<string, Sprite>();
        /// <summary>
        /// Callbacks waiting on a user ID; the list is run and removed when a picture for that ID
        /// arrives.
        /// </summary>
        private static Dictionary<string, List<OnSpriteComplete>> m_WaitForCallBackObservers = new Dictionary<string, List<OnSpriteComplete>>();
        public static AssetBundleManifest m_manifest;
        public bool forceCleanCache  ;

        /// <summary>
        /// While true, LoadAsyncAssetBundel keeps yielding even after a request is done, which
        /// pauses its loading loop.
        /// </summary>
        public bool	   IsLoadABResource;//是否加載中
        /// <summary>
        /// Set true only when loading the NONE source, and set false when any bundle load finishes.
        /// </summary>
        public bool	   onLoadAssetBundle; //是否正在加載AB包
        public delegate void OnSpriteComplete(Image targetImage, Sprite newSprite);
		
		#region Singleton
        /// <summary>
        /// Adopts only the component on the object named "Application"; a ResourceCenter on any
        /// other object does not set m_instance here.
        /// </summary>
        void Awake()
        {
            if (m_instance == null)
            {
                GameObject Tmp = GameObject.Find("Application");
                if (Tmp != null)
                {
                    m_instance = Tmp.GetComponent<ResourceCenter>();
                }
            }
        }

        void reset()
        {
        }

        /// <summary>
        /// Reuses an existing object named "ResourceCenter (temp)", but AddComponent still adds a
        /// new component to it.
        /// </summary>
        public static void createInstanceIfNeeded()
        {
            if (m_instance == null)
            {
                instanceObject = GameObject.Find("ResourceCenter (temp)");
                if (instanceObject == null)
                {
                    instanceObject = new GameObject("ResourceCenter (temp)");
                }

                m_instance = instanceObject.AddComponent<ResourceCenter>();
            }
        }

        /// <summary>
        /// m_instance is not cleared, but Unity's == treats a destroyed component as null, so the
        /// next instance read looks it up again.
        /// </summary>
        public static void destroyInstance()
        {
            if (instanceObject != null)
            {
                GameObject.DestroyImmediate(instanceObject);
            }
        }

        /// <summary>
        /// When no "Application" object exists, this getter stores the component it creates.
        /// Otherwise it stores nothing, and every read repeats the lookup until Awake or
        /// createInstanceIfNeeded sets m_instance.
        /// </summary>
        public static ResourceCenter instance
        {
            get
            {
                if (m_instance == null)
                {
                    GameObject tmp = GameObject.Find("Application");

                    if (tmp != null)
                    {
                        return tmp.GetComponent<ResourceCenter>();
                    }
                    else
                    {
                        m_instance = new GameObject().AddComponent<ResourceCenter>();
                        return m_instance;
                    }
                }
                else
                {
                    return m_instance;
                }
            }
        }
		#endregion	
		#region AB包(UnloadObj:UI卸載狀態)
        /// <summary>
        /// Unloads every enum value except NONE that has a loaded bundle. It then clears the whole
        /// name cache, including names loaded from NONE, and cleans ResourceManager's pool.
        /// </summary>
        public void UnloadAllAssetBundle(bool UnloadObj = false)
        {
            foreach (AssetBundleSource str in Enum.GetValues(typeof(AssetBundleSource)))
            {
                if (assetBundleTable.ContainsKey(str) && str != AssetBundleSource.NONE)
                    UnloadSingleAssetBundle(str);
            }
            resourceTable.Clear();
            ResourceManager.Instance.CleanPool();
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so a failure can leave some names removed and
        /// the bundle still loaded.
        /// </summary>
        public void UnloadSingleAssetBundle(AssetBundleSource key)
        {
                try
                {
                    // Cleared on every unload, whatever the bundle.
                    if (UIManager.instance.IsUIExist<HallChoiceUI>())
                        UIManager.instance.GetUI<HallChoiceUI>().Clear();

                    foreach (KeyValuePair<string, List<string> > kps in assetBundlePrefabsList)//半卸載(list->prefabs)
                    {
                        if (kps.Key == CommonFunc.GetStringValue(key))
                        {
                            for (int i = 0; i < kps.Value.Count; i++)
                            {
                                string prefabRes = kps.Value[i];

                                //Unload UI
                                foreach (UIType uiType in Enum.GetValues(typeof(UIType)))
                                {
                                    if (CommonFunc.GetStringValue(uiType) == prefabRes)
                                    {
                                        UIManager.instance.unloadUIGObj(uiType);
                                    }
                                }

                                // Resolves only when the asset name is also a type name; otherwise
                                // it is null and only the UIType match above applies.
                                Type realUI = System.Type.GetType(prefabRes);
                                if (realUI != null)
                                    UIManager.instance.UnloadUIGObj(realUI);

                                // The indexer adds the key if it is absent and Remove then deletes
                                // it, so either way the name ends up gone.
                                resourceTable[prefabRes] = null;
                                resourceTable.Remove(prefabRes);
                            }
                        }
                        // This runs inside the dictionary loop, so the bundle is unloaded on
                        // whichever entry is visited first, and not at all when
                        // assetBundlePrefabsList is empty. Unload(true) also destroys objects
                        // already loaded from the bundle.
                        if (assetBundleTable.ContainsKey(key))
                        {
                            assetBundleTable[key].Unload(true);
                            assetBundleTable.Remove(key);
                        }
                    }
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();

                }
                catch(Exception exp)
                {
                    Debuger.LogException(exp);
                }
        }
		#endregion 非異步獲取資源管理器資源
		/// <summary>
		/// Returns synchronously, with null (and an error log) when the asset is in neither place.
		/// For example, "LoginUI" with the defaults loads "Prefabs/UI/LoginUI".
		/// </summary>
		public UnityEngine.Object getResource(string resourceName, string extension = ".prefab", string path = "Prefabs/UI/")//獨立本機資源andAB包裡的資源則從路徑找到資源
		{
            // In other loading modes the cache is skipped even when it holds the name.
            if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE)
            {
                if (resourceTable.ContainsKey(resourceName)) //AB包裡的資源
                {
                    Debuger.Log("從AssetBundle讀取資源:" + resourceName);
                    return resourceTable[resourceName];
                }
            }
			
            string prefabPath = path + resourceName;//"Prefabs/UI/LoginUI"(Load是從Resource資料夾底下讀取 位置是:Assets\Resource裡面)
			string extensionName = System.IO.Path.GetExtension(prefabPath); //取得附檔名
			// A name such as "Icon.png" already has an extension, so the default one is dropped.
			if(!string.IsNullOrEmpty(extensionName))
			{
				extension = string.Empty;
			}
			
			string completePath = prefabPath + extension;
			
			UnityEngine.Object testRes = Resources.Load(prefabPath);
			Debuger.Log("從Resource讀取資源:"  + prefabPath);

            if (testRes == null)
                Debuger.LogError("資源不在AB裡，也不在本地端裡，或是路徑錯誤");
			return testRes;
		}

        /*
		 *獲得異步請求——根據當前平臺 
		 * */
        public void getAsyResourceByPlatform(
            string resourceName,
            string extension  = ".prefab",
            string sPath = "Prefabs/UI/",
            VoidDelegate callback = null)
        {
			Debuger.Log("getAsyResourceByPlatform():" + resourceName);

            // completePath here is sPath + resourceName without the extension, and that path is
            // what LoadAsyncAsset passes to Resources.LoadAsync.
            ResourceLoadInfo info = new ResourceLoadInfo();
            info.resourceName = resourceName;
            info.completePath = sPath + resourceName;
            info.extension = extension;
            info.successcallback = callback;
            info.failurecallback = null;
			
			string extensionName = System.IO.Path.GetExtension(info.completePath);
			if(!string.IsNullOrEmpty(extensionName))
			{
				info.extension = string.Empty;
			}
			
			// The wrapper lets callback be null; LoadAsyncAsset always receives a non-null
			// delegate from here.
			StartCoroutine(LoadAsyncAsset(info, (UnityEngine.Object o) =>
			{
				if (info.successcallback != null)
					info.successcallback(o);
			}));
        }

        /// <summary>
        /// On a cache hit in ASSET_BUNDLE mode the callback runs during the coroutine's first step.
        /// Otherwise the coroutine polls Resources.LoadAsync once per frame.
        /// </summary>
        IEnumerator LoadAsyncAsset(ResourceLoadInfo info, System.Action<UnityEngine.Object> callback)
        {
			bool led = false;
			
			if(UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE)
			{
				if(resourceTable.ContainsKey(info.resourceName))
				{
					Debuger.Log("LoadAsyncAsset():load " + info.resourceName + " from cache table");
					callback(resourceTable[info.resourceName]);
					
					led = true;
				}
			}
			

			if(led == false)
			{
				Debuger.Log("LoadAsyncAsset():load " + info.completePath + " from Resource folder");
                ResourceRequest resReq = Resources.LoadAsync(info.completePath);

                while (!resReq.isDone)
                {
                    yield return 0;
                }

                // resReq.asset is null when nothing exists at the path, and the callback still
                // receives that null.
                if (callback != null && resReq != null)
                {
                    callback(resReq.asset);
                }
                    
                else
                {
                    Debuger.LogError("資源加載錯誤:" + info.completePath);
                }
			}
        }

        public bool isResourceInCache(string sResourceName)
        {
            if (resourceTable.ContainsKey(sResourceName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the listed names whether or not they have been loaded yet; isResourceInCache
        /// checks only loaded ones.
        /// </summary>
        public bool isResourceInBundleList(string sResourceName)
        {
            foreach (KeyValuePair<string, List<string>> kv in assetBundlePrefabsList)
            {
                if (kv.Value.Contains(sResourceName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first enum value, in declaration order, whose list contains the name. NONE
        /// comes back both on no match and when NONE's own list matches.
        /// </summary>
        public AssetBundleSource GetBundleTypeFromResource(string sResourceName)
        {
            foreach (AssetBundleSource str in Enum.GetValues(typeof(AssetBundleSource)))
            {
                if (assetBundlePrefabsList.ContainsKey(CommonFunc.GetStringValue(str)) && assetBundlePrefabsList[CommonFunc.GetStringValue(str)].Contains(sResourceName))           
                        return str;
            }
            return AssetBundleSource.NONE;
        }

        #region AB包資源管理器異步獲取資源

        /// <summary>
        /// onFinishLoad is called with null once every listed asset is in resourceTable.
        /// </summary>
        public void LoadABResource(AssetBundleSource abs, VoidDelegate onFinishLoad)
        {
            if (!assetBundleTable.ContainsKey(abs))
            {
                // Loading starts inside the download callback, and the object passed to that
                // callback is ignored.
                InstanceMaker<AssetBundleManger>.Instance.DownloadAssetBundle(abs, delegate(object obj)
                {
                    StartCoroutine(LoadAsyncAssetBundel(abs, onFinishLoad));
                }, true);
                Debuger.Log("[" + abs.ToString() + "]" + "AssetBundle資源不存在");
            }
            else
            {
                StartCoroutine(LoadAsyncAssetBundel(abs, onFinishLoad));
            }
        }

        IEnumerator LoadAsyncAssetBundel(AssetBundleSource abs, VoidDelegate onFinishLoad)
        {


            // A LoadingUI has to exist; its tips change at the start and at the end of the load.
            LoadingUI loadingUI = UIManager.instance.GetUI<LoadingUI>();



            loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(8000242));


            float fCompleteCount = 0;
            float fResourceMaxCount = 0;
            if (abs == AssetBundleSource.NONE)
                onLoadAssetBundle = true;

            List<string> resourceList = new List<string>();
            UnityEngine.Debug.Log(CommonFunc.GetStringValue(abs)+"resourceTable載入中");
            // Ends without calling onFinishLoad or resetting onLoadAssetBundle.
            if (assetBundleTable.ContainsKey(abs) && assetBundleTable[abs] == null)
            {
                UnityEngine.Debug.LogError(CommonFunc.GetStringValue(abs) + "資源不存在");
                yield break;
            }
            
            if (assetBundlePrefabsList.ContainsKey( CommonFunc.GetStringValue(abs)))
            {
                    resourceList = assetBundlePrefabsList[CommonFunc.GetStringValue(abs)];
            }
            
            // Reads 1 until the first asset completes. With 4 names it then steps 0.25, 0.5, 0.75,
            // 1. An empty list skips the loop, so there is no division by zero.
            InstanceMaker<AssetBundleManger>.Instance.PreloadABResourcePercent = 1f;
            fResourceMaxCount = (float)resourceList.Count;

            foreach (string sResourceName in resourceList)
            {

                AssetBundleRequest abReq = assetBundleTable[abs].LoadAssetAsync(sResourceName);

                // Also keeps waiting while IsLoadABResource is set.
                while (!abReq.isDone||IsLoadABResource)
                {
                    yield return abReq;
                }

                Debuger.Log("AssetBundleLoad:" + sResourceName);
                fCompleteCount++;
                InstanceMaker<AssetBundleManger>.Instance.PreloadABResourcePercent = (float)fCompleteCount / (float)fResourceMaxCount;

                // When a name is already present, the object loaded earlier stays.
                if (!resourceTable.ContainsKey(sResourceName))
                {
                    resourceTable.Add(sResourceName, abReq.asset);
                }
                else
                {
                    Debuger.Log("物件[" + sResourceName + "]已存在");
                }
            }
            UnityEngine.Debug.Log(CommonFunc.GetStringValue(abs) + "resourceTable載入完成");

            loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(8000247));

            onLoadAssetBundle = false;
            // Runs before the percent is set back to 1.
            if (onFinishLoad != null) onFinishLoad(null);
            
           InstanceMaker<AssetBundleManger>.Instance.PreloadABResourcePercent = 1f;
        }

        #endregion

        #region 玩家ICON下載管理
        /// <summary>
        /// Always returns true. A cached sprite reaches the callback synchronously. Otherwise each
        /// call queues its callback and starts its own download; the first download to finish runs
        /// every queued callback for that ID.
        /// </summary>
        public bool GetPlayerSprite(string userID , OnSpriteComplete callback , Image target = null)
        {
            // Ignores the image passed at completion and uses this call's target, so each waiter
            // gets its own image.
            OnSpriteComplete tmpCallBack = (Image x, Sprite y) =>
                {
                    callback(target, y);
                };

            if (m_PlayerSprite.ContainsKey(userID))
            {
                tmpCallBack(target , m_PlayerSprite[userID]);
            }
            else
            {
                if (!m_WaitForCallBackObservers.ContainsKey(userID))
                {
                    m_WaitForCallBackObservers.Add(userID, new List<OnSpriteComplete>());
                }
                m_WaitForCallBackObservers[userID].Add(tmpCallBack);
                StartCoroutine(StartGetPicture(userID , target));
            }

            return true;
        }

        void ReceivePhotoComplete(string userID, Texture2D texture , Image target)
        {
            // The sprite covers the whole texture with its pivot at the centre.
            Sprite tmpSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            if (!m_PlayerSprite.ContainsKey(userID))
            {
                m_PlayerSprite.Add(userID, tmpSprite);
            }
            else
            {
                m_PlayerSprite[userID] = tmpSprite;
            }

            // Callbacks queued after this removal wait for a later download.
            if (m_WaitForCallBackObservers.ContainsKey(userID))
            {
                List<OnSpriteComplete> m_tmpList = m_WaitForCallBackObservers[userID];
                foreach (OnSpriteComplete i in m_tmpList)
                {
                    i(target , tmpSprite);
                }
                m_WaitForCallBackObservers.Remove(userID);
            }  
        }

        IEnumerator StartGetPicture(string userID , Image target)
        {
            // The request URL inserts userID into a fixed picture endpoint.
            string url = string.Format("https://graph.facebook.com/{0}/picture?type=large", userID);
            WWW www = new WWW(url);

            // WaitForSeconds(0) resumes on the next frame, so this polls once per frame.
            while (!www.isDone)
            {
                yield return new WaitForSeconds(0);
            }

            // On error only the response text is logged; queued callbacks stay registered until a
            // later download for that ID succeeds.
            if (string.IsNullOrEmpty(www.error))
            {
                ReceivePhotoComplete(userID , www.texture , target);
            }
            else
            {
                Debuger.Log("StartGetPicture : " + www.text);
            }
        }

        #endregion
		
		
	}
