/*
 * A lazily created singleton that loads, caches, shows, hides and unloads UI panels under one
 * canvas. It keeps two parallel registries. One is keyed by the UIType enum in static Hashtables,
 * and the other is keyed by the panel class in Dictionaries. Each registry pairs a UIBase script
 * with its instantiated prefab. init must run first to locate the camera, the roots and the canvas
 * and to create the Hashtables, and Update then drives every registered panel each frame.
 * Synchronous paths instantiate prefabs straight from ResourceCenter. Asynchronous paths may
 * download and load an asset bundle behind a LoadingUI, then register, show and report the panel
 * through completion handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;
using UnityEngine.UI;

public class UIManager
{
    private const string sPath = "Prefabs/UI/";

    /// <summary>
    /// Invoked by onloadedPackage; registerInitFinishedCB keeps each delegate in it at most once.
    /// </summary>
    private VoidDelegate initFinishedCB;

    /// <summary>
    /// Maps each UIType to its UIBase script; UIGObjTable maps the same key to the instantiated
    /// GameObject. Both are static and created only by init, so they stay null until it runs.
    /// </summary>
    private static Hashtable UIScriptTable;

    private static Hashtable UIGObjTable;

    public GameObject SceneObjRoot;

    public GameObject UGUIRoot;

    public Camera UICam;

    public UIBlurBG m_BlurBG;

    public bool m_IsMask;

    /// <summary>
    /// Head of the current central group; a newly shown central UI is compared against its
    /// ParentUIType to decide whether the group continues or is replaced.
    /// </summary>
    private static UIBase m_curCentralUI;

    /// <summary>
    /// Central panels shown in the current group, so a change of group can hide them all together.
    /// </summary>
    private List<UIBase> m_centralUIList = new List<UIBase>();

    private string m_sUIName = string.Empty;

    /// <summary>
    /// Seconds since the last showUI or ShowUI call; those reset it to zero and Update advances it.
    /// </summary>
    private float m_fTimeCount;

    /// <summary>
    /// Class-keyed counterpart of UIScriptTable, paired with dicUIGameObject for the generic API.
    /// </summary>
    private Dictionary<Type, UIBase> dicUIBase = new Dictionary<Type, UIBase>();

    private Dictionary<Type, GameObject> dicUIGameObject = new Dictionary<Type, GameObject>();

    /// <summary>
    /// The LoadingUI shown during asynchronous loads; Update and ModifyLoadingUIProgress feed it
    /// progress.
    /// </summary>
    private LoadingUI m_loadui;

    /// <summary>
    /// tmptype, tmpcallback and tmps hold the async request being completed. Each completion
    /// restores its own request's values into them before finishing, so overlapping calls keep apart.
    /// </summary>
    private UIType tmptype;

    private Type tmptype2;

    private Action<UIBase> tmpcallback;

    private object[] tmps;

    /// <summary>
    /// Set while an asset bundle load is pending, so that Update forwards AssetBundleManger
    /// progress to m_loadui; every completion path clears it.
    /// </summary>
    private bool bWaitingBundleLoad;

    /// <summary>
    /// Last non-runtime bundle source recorded by AsyShowUI, and the one GameCacheFreed unloads.
    /// </summary>
    private AssetBundleSource LastGame = AssetBundleSource.NONE;

    private List<AssetBundleSource> CasheList = new List<AssetBundleSource>();

    private byte CASHE_NUM = 1;

    public string UIName
    {
        get { return m_sUIName; }
    }

    public float TimeCount
    {
        get { return m_fTimeCount; }
    }

    private static UIManager mInstance = null;

    private UIManager()
    {
    }

    public static UIManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new UIManager();
            }

            return mInstance;
        }
    }

    public void ClearCentralUIList()
    {
        m_centralUIList.Clear();
    }

    /// <summary>
    /// Finds the scene objects named "Camera" and "SceneObjRoot", keeps both across scene loads,
    /// takes the "Canvas" child as parent for every panel and hands that Canvas to DepthManager. It
    /// replaces both Hashtables, so a second call drops existing registrations without destroying
    /// their objects.
    /// </summary>
    public void init()
    {
        UICam = GameObject.Find("Camera").GetComponent<Camera>();
        UnityEngine.Object.DontDestroyOnLoad(UICam.gameObject);
        SceneObjRoot = GameObject.Find("SceneObjRoot");
        UnityEngine.Object.DontDestroyOnLoad(SceneObjRoot);
        UGUIRoot = CommonFunc.getGObjChildByName(SceneObjRoot, "Canvas");
        InstanceMaker<DepthManager>.Instance.Init(UGUIRoot.GetComponent<Canvas>());
        UIScriptTable = new Hashtable();
        UIGObjTable = new Hashtable();
    }

    public void Update(float dt)
    {
        // Iterates a copy because a panel's Update may show or unload panels, and changing a
        // Hashtable during enumeration throws.
        Hashtable hashtable = new Hashtable(UIScriptTable);
        // Uses Time.deltaTime rather than dt, so the counter follows Unity's frame time whatever
        // dt is passed.
        m_fTimeCount += Time.deltaTime;
        foreach (object key in hashtable.Keys)
        {
            UIBase uIBase = (UIBase) UIScriptTable[key];
            if (uIBase != null && !uIBase.IsHide())
            {
                uIBase.Update(dt);
            }
        }

        // Class-keyed panels are updated even when hidden, and each call is wrapped so that one
        // panel's exception is logged without stopping the rest.
        using (List<UIBase>.Enumerator enumerator = new List<UIBase>(dicUIBase.Values).GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UIBase current = enumerator.Current;
                try
                {
                    current.Update(dt);
                }
                catch (Exception ex)
                {
                    Debuger.LogError(string.Format("{0}.cs error:{1}", new object[]
                    {
                        current.GetType(),
                        ex.Message
                    }));
                }
            }
        }

        if (bWaitingBundleLoad && m_loadui != null)
        {
            m_loadui.HandleProgress(InstanceMaker<AssetBundleManger>.Instance.LoadProgress);
        }
    }

    private void onloadedPackage(UnityEngine.Object obj, string name, params object[] args)
    {
        if (initFinishedCB != null)
        {
            initFinishedCB();
        }
    }

    /// <summary>
    /// Removing first means registering the same delegate twice still leaves one copy, so it fires
    /// once.
    /// </summary>
    public void registerInitFinishedCB(VoidDelegate cb)
    {
        initFinishedCB -= cb;
        initFinishedCB += cb;
    }

    public void unregisterInitFinishedCB(VoidDelegate cb)
    {
        initFinishedCB -= cb;
    }

    /// <summary>
    /// Instantiates the prefab named by the enum's string value and parents it without keeping
    /// world position, then resets position and scale so the panel sits at the canvas origin.
    /// </summary>
    private GameObject loadUIGObj(UIType type)
    {
        UnityEngine.Object resource = ResourceCenter.instance.getResource(CommonFunc.GetStringValue(type), ".prefab",
            "Prefabs/UI/");
        if (resource == null)
        {
            Debuger.LogError("loadUIGObj():" + type);
        }

        GameObject gameObject = UnityEngine.Object.Instantiate(resource) as GameObject;
        gameObject.name = CommonFunc.GetStringValue(type);
        RectTransform component = gameObject.GetComponent<RectTransform>();
        component.SetParent(UGUIRoot.transform, false);
        component.localPosition = new Vector3(0f, 0f, 0f);
        component.localScale = new Vector3(1f, 1f, 1f);
        return gameObject;
    }

    /// <summary>
    /// Unlike the UIType overload, returns null when the prefab is missing; GetUIGameObjece relies
    /// on that.
    /// </summary>
    private GameObject loadUIGObj(string name)
    {
        UnityEngine.Object resource = ResourceCenter.instance.getResource(name, ".prefab", "Prefabs/UI/");
        if (resource == null)
        {
            Debuger.LogError("loadUIGObj():" + name);
            return null;
        }

        GameObject gameObject = UnityEngine.Object.Instantiate(resource) as GameObject;
        gameObject.name = name;
        RectTransform component = gameObject.GetComponent<RectTransform>();
        component.SetParent(UGUIRoot.transform, false);
        component.localPosition = new Vector3(0f, 0f, 0f);
        component.localScale = new Vector3(1f, 1f, 1f);
        return gameObject;
    }

    /// <summary>
    /// Looks for a UITransfer on the panel root, then its children, and lets it animate before
    /// unloading; without one the panel is unloaded immediately.
    /// </summary>
    public void TransferUnloadUIGObj(UIType type)
    {
        UITransfer uITransfer = getUIGObj(type).GetComponent<UITransfer>();
        if (uITransfer == null)
        {
            uITransfer = getUIGObj(type).GetComponentInChildren<UITransfer>();
        }

        if (uITransfer != null)
        {
            uITransfer.StartTransferUnloadUI(type);
        }
        else
        {
            Debuger.LogWarning("TransferUnloadUIGObj: Can't find UITransfer: type=" + type);
            unloadUIGObj(type);
        }
    }

    /// <summary>
    /// Destroys the panel and drops both registry entries; an unregistered type is ignored, and a
    /// GameObject without a script only logs a warning.
    /// </summary>
    public void unloadUIGObj(UIType type)
    {
        if (!UIGObjTable.ContainsKey(type))
        {
            return;
        }

        UnityEngine.Object.Destroy(UIGObjTable[type] as GameObject);
        UIGObjTable.Remove(type);
        if (UIScriptTable.ContainsKey(type))
        {
            UIScriptTable.Remove(type);
        }
        else
        {
            Debuger.LogWarning("unloadUIGObj: type=" + type);
        }
    }

    public void UnloadUIGObj(Type type)
    {
        if (!dicUIGameObject.ContainsKey(type))
        {
            return;
        }

        UnityEngine.Object.Destroy(dicUIGameObject[type]);
        dicUIGameObject.Remove(type);
        if (dicUIBase.ContainsKey(type))
        {
            dicUIBase.Remove(type);
        }
        else
        {
            Debuger.LogWarning("unloadUIGObj: type=" + type);
        }
    }

    /// <summary>
    /// Keys are copied into lists first because each unload removes entries, which would break a
    /// live enumeration.
    /// </summary>
    public void unloadAllUIGObj()
    {
        if (UIGObjTable != null)
        {
            List<UIType> list = new List<UIType>();
            foreach (UIType type in UIGObjTable.Keys)
            {
                list.Add(type);
            }

            foreach (UIType type2 in list)
            {
                unloadUIGObj(type2);
            }
        }

        List<Type> list2 = new List<Type>();
        foreach (Type type3 in dicUIGameObject.Keys)
        {
            list2.Add(type3);
        }

        foreach (Type type4 in list2)
        {
            UnloadUIGObj(type4);
        }

        // These clears also drop class-keyed scripts that never got a GameObject.
        dicUIBase.Clear();
        dicUIGameObject.Clear();
    }

    /// <summary>
    /// Returns the cached object when present. Unity's overloaded null check treats a destroyed
    /// object as null, so a destroyed panel is dropped, re-instantiated and, if its script is
    /// registered, rebound, added to DepthManager and initialised again.
    /// </summary>
    public GameObject getUIGObj(UIType type)
    {
        if (UIGObjTable.ContainsKey(type))
        {
            GameObject gameObject = UIGObjTable[type] as GameObject;
            if (gameObject != null)
            {
                return gameObject;
            }

            UIGObjTable.Remove(type);
        }

        GameObject gameObject2 = loadUIGObj(type);
        UIGObjTable.Add(type, gameObject2);
        if (UIScriptTable.ContainsKey(type))
        {
            UIBase uIBase = UIScriptTable[type] as UIBase;
            uIBase.initUIGObj(gameObject2);
            InstanceMaker<DepthManager>.Instance.Add(uIBase);
            uIBase.init();
        }

        return gameObject2;
    }

    /// <summary>
    /// The enum's string value must be a type name that Type.GetType can resolve to a UIBase
    /// subclass.
    /// </summary>
    private UIBase loadUIScript(UIType type)
    {
        UIBase uIBase = Activator.CreateInstance(Type.GetType(CommonFunc.GetStringValue(type))) as UIBase;
        uIBase.uiType = type;
        return uIBase;
    }

    public UIBase getUI(UIType type)
    {
        if (UIScriptTable.ContainsKey(type))
        {
            return UIScriptTable[type] as UIBase;
        }

        // The script is registered before getUIGObj runs so that getUIGObj finds it and binds and
        // initialises it with the new GameObject.
        UIBase uIBase = loadUIScript(type);
        UIScriptTable.Add(type, uIBase);
        getUIGObj(type);
        return uIBase;
    }

    public T GetUI<T>() where T : UIBase, new()
    {
        Type uiClass = typeof(T);
        if (uiClass == typeof(LoadingUI))
        {
            Debuger.LogWarning("==========================");
            Debuger.LogWarning("LoadingUI Get");
            Debuger.LogWarning("==========================");
        }

        if (dicUIBase.ContainsKey(uiClass))
        {
            return dicUIBase[uiClass] as T;
        }

        // Registered before GetUIGameObjece for the same reason as in getUI: the loader binds and
        // initialises scripts it finds registered.
        T t = Activator.CreateInstance<T>();
        dicUIBase.Add(uiClass, t);
        if (GetUIGameObjece(uiClass) == null)
        {
            dicUIBase.Remove(uiClass);
        }

        // A freshly loaded class-keyed panel starts inactive until showUI activates it.
        GetUIGameObjece(uiClass).SetActive(false);
        return t;
    }

    /// <summary>
    /// Loads the prefab named after the class's short Name and caches it, reloading when the cached
    /// object was destroyed.
    /// </summary>
    public GameObject GetUIGameObjece(Type type)
    {
        GameObject gameObject;
        if (dicUIGameObject.ContainsKey(type))
        {
            gameObject = dicUIGameObject[type];
            if (gameObject != null)
            {
                return gameObject;
            }

            dicUIGameObject.Remove(type);
        }

        gameObject = loadUIGObj(type.Name);

        if (gameObject == null)
        {
            return null;
        }

        dicUIGameObject.Add(type, gameObject);
        if (dicUIBase.ContainsKey(type))
        {
            UIBase uIBase = dicUIBase[type];
            uIBase.initUIGObj(gameObject);
            InstanceMaker<DepthManager>.Instance.Add(uIBase);
            uIBase.init();
        }

        return gameObject;
    }

    /// <summary>
    /// Loads and registers a panel, then hides it, so a later show needs no load.
    /// </summary>
    public UIBase initUIUnit(UIType type)
    {
        UIBase uI = getUI(type);
        uI.hideUI();
        return uI;
    }

    public T InitUIUnit<T>() where T : UIBase, new()
    {
        T uI = GetUI<T>();
        uI.hideUI();
        return uI;
    }

    /// <summary>
    /// Enum.Parse throws ArgumentException for a name that is not a UIType member.
    /// </summary>
    public UIBase showUI(string type, params object[] args)
    {
        return showUI((UIType) Enum.Parse(typeof(UIType), type), args);
    }

    public UIBase showUI(UIType type, params object[] args)
    {
        m_sUIName = CommonFunc.GetStringValue(type);
        m_fTimeCount = 0f;
        UIBase uI = getUI(type);
        // For example, if the head has parent type P and a panel with parent P is shown, the panel
        // joins the list. A panel with parent Q instead starts hide transitions for every listed
        // panel and becomes the sole member and new head.
        if (uI.IsCentralUI())
        {
            if (m_curCentralUI != null)
            {
                if (m_curCentralUI.ParentUIType() == uI.ParentUIType())
                {
                    m_centralUIList.Add(uI);
                }
                else
                {
                    foreach (UIBase uIBase in m_centralUIList)
                    {
                        TransferHideUI(uIBase.uiType);
                    }

                    m_curCentralUI = uI;
                    m_curCentralUI.centralUISetting.m_centralUIGroup = uI.centralUISetting.m_centralUIGroup;
                    m_centralUIList.Clear();
                    m_centralUIList.Add(uI);
                }
            }
            else
            {
                // The first central UI starts a group named after its own type.
                m_curCentralUI = uI;
                m_curCentralUI.centralUISetting.m_centralUIGroup = uI.uiType;
                m_centralUIList.Clear();
                m_centralUIList.Add(uI);
            }
        }

        // With no arguments the parameterless overload is called, so subclasses can tell a bare
        // show from one with data.
        if (args.Length == 0)
        {
            uI.showUI();
        }
        else
        {
            uI.showUI(args);
        }

        // Plays the show transition when a UITransfer is found on the root or its children;
        // returns null when the type is not registered.
        if (isUIExist(type))
        {
            UITransfer uITransfer = getUIGObj(type).GetComponent<UITransfer>();
            if (uITransfer == null)
            {
                uITransfer = getUIGObj(type).GetComponentInChildren<UITransfer>();
            }

            if (uITransfer != null)
            {
                uITransfer.StartTransferShowUI(type);
            }

            return uI;
        }

        return null;
    }

    /// <summary>
    /// The class-keyed show tracks no central group and plays no transition, unlike showUI(UIType).
    /// </summary>
    public T ShowUI<T>(params object[] args) where T : UIBase, new()
    {
        m_sUIName = typeof(T).Name;
        m_fTimeCount = 0f;
        T t = GetUI<T>();
        if (args.Length == 0)
        {
            t.showUI();
        }
        else
        {
            t.showUI(args);
        }

        if (IsUIExist<T>())
        {
            return t;
        }

        return default(T);
    }

    /// <summary>
    /// Frees the bundle that AsyShowUI last recorded, unless none or only the runtime source was
    /// recorded, and clears the record so a second call does nothing.
    /// </summary>
    public void GameCacheFreed()
    {
        if (LastGame == AssetBundleSource.NONE || LastGame == AssetBundleSource.RUNTIME)
        {
            return;
        }

        Debuger.Log("發現遊戲館已達快取上限 卸載列表內[" + CommonFunc.GetStringValue(LastGame) + "]遊戲資源");
        ResourceCenter.instance.UnloadSingleAssetBundle(LastGame);
        LastGame = AssetBundleSource.NONE;
    }

    /// <summary>
    /// Shows a panel, loading its prefab asynchronously when it is not yet instantiated, and passes
    /// the shown panel to callback. The lambdas capture type, callback and args, so each completion
    /// receives its own request's values.
    /// </summary>
    public void AsyShowUI(UIType type, Action<UIBase> callback, bool displayLoading = false, params object[] args)
    {
        AssetBundleSource bundleTypeFromResource =
            ResourceCenter.instance.GetBundleTypeFromResource(CommonFunc.GetStringValue(type));
        if (bundleTypeFromResource != 0 && bundleTypeFromResource != AssetBundleSource.NONE)
        {
            LastGame = bundleTypeFromResource;
        }

        if (!UIGObjTable.ContainsKey(type))
        {
            string filePath;
            if (displayLoading)
            {
                m_loadui = ShowUI<LoadingUI>(type.ToString());
                InstanceMaker<AssetBundleManger>.Instance.ResetLoadprogress();
            }

            tmptype = type;
            tmpcallback = callback;
            tmps = args;
            // In asset bundle mode, a resource listed in a bundle but not cached triggers a chain:
            // show LoadingUI, download the bundle if needed, load it, then load the prefab
            // asynchronously.
            if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE &&
                ResourceCenter.instance.isResourceInBundleList(CommonFunc.GetStringValue(tmptype)))
            {
                filePath = CommonFunc.GetStringValue(tmptype);
                if (!ResourceCenter.instance.isResourceInCache(filePath))
                {
                    bWaitingBundleLoad = true;
                    m_loadui = ShowUI<LoadingUI>(type.ToString());
                    InstanceMaker<AssetBundleManger>.Instance.ResetLoadprogress();
                    AssetBundleSource abs = AssetBundleManger.GetBundleTypeFromResource(filePath);
                    if (InstanceMaker<AssetBundleManger>.Instance.AssetBundleHasDownload(abs))
                    {
                        ResourceCenter.instance.LoadABResource(abs, delegate(object obj)
                        {
                            ResourceCenter.instance.getAsyResourceByPlatform(filePath, ".prefab",
                                "Prefabs/UI/", delegate(object o) { AsyLoadUIEndFor(o, type, callback, args); });
                        });
                    }
                    else
                    {
                        InstanceMaker<AssetBundleManger>.Instance.DownloadAssetBundle(abs,
                            delegate(object obj)
                            {
                                ResourceCenter.instance.LoadABResource(abs,
                                    delegate(object obj2)
                                    {
                                        ResourceCenter.instance.getAsyResourceByPlatform(
                                            filePath, ".prefab", "Prefabs/UI/",
                                            delegate(object o) { AsyLoadUIEndFor(o, type, callback, args); });
                                    });
                            }, true);
                    }

                    // The chain's callbacks finish the request, so the plain load below must not
                    // also start.
                    return;
                }
            }
            else
            {
                filePath = CommonFunc.GetStringValue(tmptype);
            }

            // Editor and resource mode, and bundle resources already cached, load the prefab
            // asynchronously directly.
            ResourceCenter.instance.getAsyResourceByPlatform(filePath, ".prefab", "Prefabs/UI/",
                delegate(object o) { AsyLoadUIEndFor(o, type, callback, args); });
        }
        else
        {
            // An already instantiated panel is shown synchronously and the callback runs before
            // this method returns.
            UIBase obj2 = showUI(type, args);
            if (callback != null)
            {
                callback(obj2);
            }
        }
    }

    /// <summary>
    /// Same flow as AsyShowUI, keyed by class. The bundle source lookup uses the type's full name
    /// (ToString), while the prefab path uses its short Name.
    /// </summary>
    public void AsyShowUI<T>(Action<UIBase> callback = null, bool displayLoading = false, params object[] args)
        where T : UIBase, new()
    {
        Type uiClass = typeof(T);
        AssetBundleSource bundleTypeFromResource =
            ResourceCenter.instance.GetBundleTypeFromResource(uiClass.ToString());
        if (bundleTypeFromResource != 0 && bundleTypeFromResource != AssetBundleSource.NONE)
        {
            LastGame = bundleTypeFromResource;
        }

        if (!dicUIGameObject.ContainsKey(uiClass))
        {
            string filePath;
            if (displayLoading)
            {
                m_loadui = ShowUI<LoadingUI>(uiClass.ToString());
                InstanceMaker<AssetBundleManger>.Instance.ResetLoadprogress();
            }

            tmptype2 = uiClass;
            tmpcallback = callback;
            tmps = args;
            if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE &&
                ResourceCenter.instance.isResourceInBundleList(tmptype2.Name))
            {
                filePath = tmptype2.Name;
                if (!ResourceCenter.instance.isResourceInCache(filePath))
                {
                    bWaitingBundleLoad = true;
                    m_loadui = ShowUI<LoadingUI>(uiClass.ToString());
                    InstanceMaker<AssetBundleManger>.Instance.ResetLoadprogress();
                    AssetBundleSource abs = AssetBundleManger.GetBundleTypeFromResource(filePath);
                    if (InstanceMaker<AssetBundleManger>.Instance.AssetBundleHasDownload(abs))
                    {
                        ResourceCenter.instance.LoadABResource(abs,
                            delegate(object obj) { ResourceCenter.instance.getAsyResourceByPlatform(filePath, ".prefab", "Prefabs/UI/", delegate(object o) { AsyLoadUIEndFor<T>(o, callback, args); }); });
                    }
                    else
                    {
                        InstanceMaker<AssetBundleManger>.Instance.DownloadAssetBundle(abs,
                            delegate(object obj)
                            {
                                ResourceCenter.instance.LoadABResource(abs,
                                    delegate(object obj2)
                                    {
                                        ResourceCenter.instance.getAsyResourceByPlatform(
                                            filePath, ".prefab", "Prefabs/UI/",
                                            delegate(object o) { AsyLoadUIEndFor<T>(o, callback, args); });
                                    });
                            }, true);
                    }

                    return;
                }
            }
            else
            {
                filePath = tmptype2.Name;
            }

            ResourceCenter.instance.getAsyResourceByPlatform(filePath, ".prefab", "Prefabs/UI/",
                delegate(object o) { AsyLoadUIEndFor<T>(o, callback, args); });
        }
        else
        {
            T val = ShowUI<T>(args);
            if (callback != null)
            {
                callback(val);
            }
        }
    }

    /// <summary>
    /// Finishes the UIType request whose values AsyLoadUIEndFor has put into tmptype, tmpcallback
    /// and tmps; AsyLoadUIEndFor skips it when the type was registered while loading.
    /// </summary>
    private void AsyLoadUIEnd(object obj)
    {
        bWaitingBundleLoad = false;
        UIBase uIBase = loadUIScript(tmptype);
        // The script and GameObject are registered before showUI, so that showUI's getUI and
        // getUIGObj reuse them instead of loading a second copy synchronously.
        UIScriptTable.Add(tmptype, uIBase);
        GameObject gameObject = UnityEngine.Object.Instantiate(obj as UnityEngine.Object) as GameObject;
        gameObject.name = CommonFunc.GetStringValue(tmptype);
        StringTools.StringTableConver(gameObject);
        RectTransform component = gameObject.GetComponent<RectTransform>();
        component.SetParent(UGUIRoot.transform, false);
        component.localPosition = new Vector3(0f, 0f, 0f);
        component.localScale = new Vector3(1f, 1f, 1f);
        UIGObjTable.Add(tmptype, gameObject);
        InstanceMaker<DepthManager>.Instance.Add(uIBase);
        uIBase.initUIGObj(gameObject);
        uIBase.init();
        UIBase obj2 = showUI(tmptype, tmps);
        // LoadingUI is hidden after the panel is shown; when none is registered, HideUI does
        // nothing.
        HideUI<LoadingUI>();
        if (tmpcallback != null)
        {
            tmpcallback(obj2);
        }
    }

    /// <summary>
    /// Class-keyed counterpart of AsyLoadUIEnd; it registers into dicUIBase and dicUIGameObject
    /// before ShowUI for the same reason.
    /// </summary>
    private void AsyLoadUIEnd<T>(object obj) where T : UIBase, new()
    {
        bWaitingBundleLoad = false;
        Type uiClass = typeof(T);
        T t = Activator.CreateInstance<T>();
        dicUIBase.Add(uiClass, t);
        GameObject gameObject = UnityEngine.Object.Instantiate(obj as UnityEngine.Object) as GameObject;
        gameObject.name = uiClass.Name;
        StringTools.StringTableConver(gameObject);
        RectTransform component = gameObject.GetComponent<RectTransform>();
        component.SetParent(UGUIRoot.transform, false);
        component.localPosition = new Vector3(0f, 0f, 0f);
        component.localScale = new Vector3(1f, 1f, 1f);
        dicUIGameObject.Add(uiClass, gameObject);
        t.initUIGObj(gameObject);
        InstanceMaker<DepthManager>.Instance.Add(t);
        t.init();
        T val = ShowUI<T>(tmps);
        HideUI<LoadingUI>();
        if (tmpcallback != null)
        {
            tmpcallback(val);
        }
    }

    private void AsyLoadUIEndFor(object obj, UIType type, Action<UIBase> callback, object[] args)
    {
        tmptype = type;
        tmpcallback = callback;
        tmps = args;
        // If an earlier request for the same type finished while this one loaded, the type is
        // already registered and Add would throw on the duplicate key. The existing panel is shown
        // instead, and the loaded asset is left uninstantiated.
        if (UIScriptTable.ContainsKey(type))
        {
            bWaitingBundleLoad = false;
            UIBase shown = showUI(type, args);
            HideUI<LoadingUI>();
            if (callback != null)
            {
                callback(shown);
            }

            return;
        }

        AsyLoadUIEnd(obj);
    }

    private void AsyLoadUIEndFor<T>(object obj, Action<UIBase> callback, object[] args) where T : UIBase, new()
    {
        tmpcallback = callback;
        tmps = args;
        if (dicUIBase.ContainsKey(typeof(T)))
        {
            bWaitingBundleLoad = false;
            T shown = ShowUI<T>(args);
            HideUI<LoadingUI>();
            if (callback != null)
            {
                callback(shown);
            }

            return;
        }

        AsyLoadUIEnd<T>(obj);
    }

    /// <summary>
    /// Does nothing until an asynchronous load has shown a LoadingUI.
    /// </summary>
    public void ModifyLoadingUIProgress(float progress)
    {
        if (m_loadui == null)
        {
            return;
        }

        m_loadui.HandleProgress(progress);
    }

    public void preloadToHierarchy(UIType type)
    {
        UIBase uI = getUI(type);
        uI.hideUI();
    }

    /// <summary>
    /// Animates the panel out through its UITransfer when one exists, otherwise hides it at once.
    /// getUIGObj loads the panel if it is not yet instantiated.
    /// </summary>
    public void TransferHideUI(UIType type)
    {
        UITransfer uITransfer = getUIGObj(type).GetComponent<UITransfer>();
        if (uITransfer == null)
        {
            uITransfer = getUIGObj(type).GetComponentInChildren<UITransfer>();
        }

        if (uITransfer != null)
        {
            uITransfer.StartTransferHideUI(type);
        }
        else
        {
            Debuger.LogWarning("TransferHideUI: Can't find UITransfer: type=" + type);
            hideUI(type);
        }
    }

    /// <summary>
    /// Only registered panels are hidden, so hiding never triggers a load.
    /// </summary>
    public void hideUI(UIType type)
    {
        if (isUIExist(type))
        {
            UIBase uI = getUI(type);
            uI.hideUI();
        }
    }

    public void HideUI<T>() where T : UIBase, new()
    {
        if (IsUIExist<T>())
        {
            UIBase uI = GetUI<T>();
            uI.hideUI();
        }
    }

    /// <summary>
    /// Hashtable's indexer returns null for a missing key, so a GameObject without a script is
    /// skipped. Class-keyed panels are not touched.
    /// </summary>
    public void hideAllUI()
    {
        foreach (UIType type in UIGObjTable.Keys)
        {
            UIBase uIBase = UIScriptTable[type] as UIBase;
            if (uIBase != null)
            {
                uIBase.hideUI();
            }
        }
    }

    /// <summary>
    /// 指定的UI是否已经加载到层级
    /// </summary>
    /// <returns><c>true</c>, if UI exist was ised, <c>false</c> otherwise.</returns>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public bool IsUIExist<T>() where T : UIBase, new()
    {
        return null != dicUIGameObject && dicUIGameObject.ContainsKey(typeof(T));
    }

    public bool isUIExist(UIType type)
    {
        return null != UIGObjTable && UIGObjTable.ContainsKey(type);
    }

    /// <summary>
    /// activeSelf reflects only the panel's own flag, so a panel under an inactive parent can still
    /// report true.
    /// </summary>
    public bool IsUIExistAndActive<T>() where T : UIBase, new()
    {
        return IsUIExist<T>() ? dicUIGameObject[typeof(T)].activeSelf : false;
    }

    public bool isUIExistAndActive(UIType type)
    {
        return isUIExist(type) ? getUIGObj(type).activeSelf : false;
    }

    /// <summary>
    /// Keeps 720 as the height at 16:9 and scales it up for narrower screens. For example, 1024x768
    /// gives 1.333, so the height is 720 × 1.7778 / 1.333 = 960. Wider screens keep 720.
    /// </summary>
    public int GetUIRootHeight()
    {
        int num = 720;
        float num2 = 1.77777779f;
        float num3 = Screen.width / (float) Screen.height;
        if (num3 < num2)
        {
            num = (int) (num * (num2 / num3));
        }

        return num;
    }

    /// <summary>
    /// A timeout of 0 falls back to UtilityConfig.SOCKET_TIMEOUT, and an errorMsg of 0 leaves the
    /// log text empty.
    /// </summary>
    public void SetWaitingUIshow(bool show, int errorMsg = 0, bool isLoginStage = false, float timeout = 0f)
    {
        WaitingUI.always_show = show;
        WaitingUI.AlwaysTimeOut = timeout != 0f ? timeout : UtilityConfig.SOCKET_TIMEOUT;
        WaitingUI.AlwaysShowLog = errorMsg == 0 ? string.Empty : errorMsg.ToString();
        WaitingUI.IsLoginStage = isLoginStage;
    }

    public delegate void VoidDelegate();
}
