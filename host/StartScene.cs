using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start scene, as the scene file would hold it: the UI camera, the UI root with its canvas,
/// the event system, the "Application" object with the sound and resource managers and the
/// notifications, and GameMain with the message handler and the hot keys. GameMain's serialized fields are set before it wakes.
/// </summary>
public static class StartScene
{
    /// <summary>The canvas that the screens are put under (UIManager's UGUIRoot).</summary>
    public static Transform UIRoot { get; private set; }

    public static void Build()
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();

        GameObject sceneObjRoot = new GameObject("SceneObjRoot");
        GameObject canvasObject = new GameObject("Canvas", typeof(RectTransform));
        canvasObject.transform.SetParent(sceneObjRoot.transform, false);
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        canvas.worldCamera = camera;
        CanvasScaler scaler = canvasObject.AddComponent<CanvasScaler>();
        canvasObject.AddComponent<GraphicRaycaster>();
        UIRoot = canvasObject.transform;

        // The full-screen fade mask that the seat lists play: clear until they play it.
        GameObject mask = new GameObject("AlphaMask", typeof(RectTransform));
        mask.transform.SetParent(canvasObject.transform, false);
        AlphaMaskUI alphaMask = mask.AddComponent<AlphaMaskUI>();
        alphaMask.img = mask.AddComponent<Image>();
        alphaMask.img.enabled = false;
        alphaMask.CircleObj = new GameObject("Circle", typeof(RectTransform));
        alphaMask.CircleObj.transform.SetParent(mask.transform, false);
        alphaMask.CircleObj.SetActive(false);

        new GameObject("EventSystem").AddComponent<EventSystem>();

        GameObject application = new GameObject("Application");
        application.AddComponent<AudioController>();
        application.AddComponent<ResourceCenter>();
        application.AddComponent<Notification>();

        GameObject main = new GameObject("GameMain");
        main.SetActive(false);
        GameMain gameMain = main.AddComponent<GameMain>();
        gameMain.setting = UtilityConfig.GetGameSetting();
        gameMain.language = gameMain.setting.e_Language;
        gameMain.stage = StageType.STAGE_LOGIN;
        gameMain.screenSimulate = ScreenSimulate.None;
        gameMain.m_ScreenSetting = new ScreenSetting();
        gameMain.m_Canvas = scaler;
        gameMain.m_RootTrans = canvasObject.transform;
        main.AddComponent<MessageHandler>();
        main.AddComponent<HotKeyManager>();
        main.SetActive(true);
    }
}
