/*
 * Fetches a timed promotion in three chained downloads: a list of promotions, then the settings
 * file of the one that is active now, then its vertical and horizontal images. checkActiveList
 * starts the chain and stores a single completion callback. Each WWW callback either starts the
 * next download or calls onFinishAction, which reports true or false once. Results stay in static
 * properties (activeList, activeData, adData and the two sprites) that UI code reads after a
 * success. A cached list is reused for up to 60 seconds, and failures null out activeData so that
 * the next check fetches the settings again.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// 活动广告数据。
/// </summary>
public class ActiveData
{
    /// <summary>
    /// 文件夹名字。
    /// </summary>
    public string folder { get; set; }

    /// <summary>
    /// 活动开始时间。
    /// </summary>
    public long beginTime { get; set; }

    /// <summary>
    /// 活动结束时间。
    /// </summary>
    public long endTime { get; set; }

    /// <summary>
    /// 开始结束时间时区。
    /// </summary>
    public string timeZone { get; set; }

    /// <summary>
    /// 广告图片名字。
    /// </summary>
    public string adsName { get; set; }

    /// <summary>
    /// 编辑的时间。
    /// </summary>
    public long editTime { get; set; }
}

/// <summary>
/// 横竖版图片数据。
/// </summary>
public class AdData
{
    /// <summary>
    /// 开始上架的时间。
    /// </summary>
    public long beginTime { get; set; }

    /// <summary>
    /// 下架的时间。
    /// </summary>
    public long endTime { get; set; }

    /// <summary>
    /// 开始下架的时区。
    /// </summary>
    public string timeZone { get; set; }

    /// <summary>
    /// 前往的游戏名字。
    /// </summary>
    public string gameName { get; set; }

    /// <summary>
    /// 活动说明的地址。
    /// </summary>
    public string customlink { get; set; }

    /// <summary>
    /// 竖版图片的名字。
    /// </summary>
    public string verticalBanner { get; set; }

    /// <summary>
    /// 横版图片的名字。
    /// </summary>
    public string HorizontalBanner { get; set; }
}

/// <summary>
/// 活动广告数据控制器。
/// </summary>
public class ActiveAdsController
{
    /// <summary>
    /// Looked up by ActiveAdsUI with adData.gameName; ActiveAdsUI expects each value to have a
    /// "Game" child with a Button and a "Download/btn_download" child.
    /// </summary>
    public static Dictionary<string, GameObject> gameBtnDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// 获取活动广告数据。
    /// </summary>
    public static List<ActiveData> activeList
    {
        get;
        private set;
    }

    /// <summary>
    /// 活动广告数据。
    /// </summary>
    public static ActiveData activeData
    {
        get;
        private set;
    }

    /// <summary>
    /// 横竖版图片广告数据。
    /// </summary>
    public static AdData adData
    {
        get;
        private set;
    }

    /// <summary>
    /// Banner活动资料路径。
    /// </summary>
    public static string activeAdsPath = UtilityConfig.getActiveAdsPath();

    /// <summary>
    /// Banner json。
    /// </summary>
    private const string sBannerJson = "banner.json";

    /// <summary>
    /// Ads json。
    /// </summary>
    private const string sAdJson = "ad.json";

    /// <summary>
    /// 毫秒转换成秒。
    /// </summary>
    private const int sMilliSecond = 1000;

    /// <summary>
    /// 读取间隔。
    /// </summary>
    private const int sCheckInterval = 60;

    /// <summary>
    /// 竖版图片。
    /// </summary>
    public static Sprite verticalSprite
    {
        get;
        private set;
    }

    /// <summary>
    /// 横版图片。
    /// </summary>
    public static Sprite horizontalSprite
    {
        get;
        private set;
    }

    /// <summary>
    /// 上次第一次读取Banner json 时间。
    /// </summary>
    public static DateTime lastLoadBannerJson
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否有新活动。
    /// </summary>
    public static bool IsHaveNewData
    {
        get;
        private set;
    }

    /// <summary>
    /// 活动资料夹名。
    /// </summary>
    public static string activeAdFolder
    {
        get;
        private set;
    }

    /// <summary>
    /// 检查活动广告列表。
    /// </summary>
    public static void checkActiveList(Action<bool> checkFinshAction = null, Action<bool> checkVerticalFinshAction = null, Action<bool> checkHorizontalFinshAction = null)
    {
        // Overwrites any callback still pending from an earlier check, so only the latest caller
        // is told the result; the other two parameters are not used here.
        onCheckFinshAction = checkFinshAction;

        // curTime drives the 60-second refresh, while startTime is GameTime converted from
        // milliseconds to seconds (1,700,000,000,500 becomes 1,700,000,000), the unit that
        // beginTime and endTime are compared in.
        DateTime curTime = User.instance.Game2ServerTime;

        long startTime = User.instance.GameTime / sMilliSecond;

        // A fetch happens when there is no list yet, when the last fetch left it empty, or when
        // more than sCheckInterval (60) seconds have passed since lastLoadBannerJson.
        if (activeList == null || activeList.Count == 0 || curTime.Subtract(lastLoadBannerJson).TotalSeconds > sCheckInterval)
        {
            lastLoadBannerJson = curTime;

            loadActiveAdsBannerJson();
        }
        else
        {
            if (activeList.Count > 0)
            {
                // Picks the entry whose half-open range [beginTime, endTime) contains now,
                // preferring the earliest beginTime: with A at 100–200, B at 150–300 and now 160,
                // A wins, and at exactly 200 only B matches.
                var findData = activeList.Where(data => startTime >= data.beginTime && startTime < data.endTime).OrderBy(data => data.beginTime).Take(1).FirstOrDefault();

                if (findData != null)
                {
                    checkActiveData(findData);
                }
                else
                {
                    // No cached entry is current, so the list is fetched again at once, even
                    // inside the 60-second window.
                    lastLoadBannerJson = curTime;

                    loadActiveAdsBannerJson();
                }
            }
        }
    }

    /// <summary>
    /// 加载Banner活动Json.
    /// </summary>
    private static void loadActiveAdsBannerJson()
    {
        // The "?p=" query carries a timestamp that changes on every call, so each request URL is
        // unique and an HTTP cache cannot answer with an older file.
        string targetPath = activeAdsPath + sBannerJson + "?p=" + System.DateTime.Now.ToFileTimeUtc();

        string encodedURL = Uri.EscapeUriString(targetPath);

        Methods.StartCoroutineWWW(encodedURL, getActiveAdsBannerJson);
    }

    /// <summary>
    /// 取得活动广告Banner Json。
    /// </summary>
    private static void getActiveAdsBannerJson(WWW www)
    {
        try
        {
            if (www.error != null)
            {
                Debuger.LogError(string.Format("Load ActiveAds Banner Json error. path = {0}, error = {1}", www.url, www.error));

                // Emptying the list makes the next checkActiveList see Count 0 and download again
                // instead of reusing stale entries.
                if (activeList != null)
                {
					activeList.Clear();
				}

                onFinishAction(false);
            }
            else if (string.IsNullOrEmpty(www.text))
            {
                Debuger.LogError("ActiveAds Banner Json content is null or empty.");

                if (activeList != null)
                {
                   activeList.Clear();
                }

                onFinishAction(false);
            }
            else
            {
                // If the text parses to null, the Where below throws; the catch logs it and reports
                // the load as failed.
                activeList = JsonConvert.DeserializeObject<List<ActiveData>>(www.text);

                long startTime = User.instance.GameTime / sMilliSecond;

                // Same selection rule as in checkActiveList, applied to the freshly parsed list.
                var findData = activeList.Where(data => startTime >= data.beginTime && startTime < data.endTime).OrderBy(data => data.beginTime).Take(1).FirstOrDefault();

                if (findData != null)
                {
                    checkActiveData(findData);
                }
                else
                {
                    // The list is kept, but nothing is running now, so the check fails without
                    // touching activeData or the sprites.
                    onFinishAction(false);
                }
            }
        }
        catch (Exception ex)
        {
            Debuger.LogError(ex.ToString());
            Debuger.LogError(ex.Message);
            onFinishAction(false);
        }
    }

    /// <summary>
    /// 检查活动广告数据。
    /// </summary>
    private static void checkActiveData(ActiveData data)
    {
        // Settings and images are reloaded when none are loaded, when the folder differs, or when
        // the entry was edited later (stored editTime 5, new 7); otherwise the cached sprites are
        // reused and success is reported at once.
        if (activeData == null || !data.folder.Equals(activeData.folder) || data.editTime > activeData.editTime)
        {
            activeData = data;

            // The trailing slash lets the folder be placed directly between activeAdsPath and a
            // file name when URLs are built.
            activeAdFolder = activeData.folder + "/";

            loadActiveAdsAdJson();
        }
        else
        {
            onFinishAction(true);
        }
    }

    /// <summary>
    /// 加载活动Ad Json。
    /// </summary>
    private static void loadActiveAdsAdJson()
    {
        string targetPath = activeAdsPath + activeAdFolder + sAdJson + "?p=" + System.DateTime.Now.ToFileTimeUtc();

        string encodedURL = Uri.EscapeUriString(targetPath);

        Methods.StartCoroutineWWW(encodedURL, getActiveAdsAdJson);
    }

    /// <summary>
    /// 取得活动广告比例Json。
    /// </summary>
    private static void getActiveAdsAdJson(WWW www)
    {
        try
        {
            if (www.error != null)
            {
                Debuger.LogError(string.Format("Load ActiveAds Ad Json error. path = {0}, error = {1}", www.url, www.error));
                activeData = null;
                onFinishAction(false);
            }
            else if (string.IsNullOrEmpty(www.text))
            {
                Debuger.LogError("ActiveAds Ad Json content is null or empty.");
                activeData = null;
                onFinishAction(false);
            }
            else
            {
                // adData is replaced before any image is loaded, so until the sprites arrive it
                // can describe images other than verticalSprite and horizontalSprite.
                adData = JsonConvert.DeserializeObject<AdData>(www.text);

                if (adData != null)
                {
                    checkAdDataSprite();
                }
                else
                {
                    activeData = null;
                    onFinishAction(false);
                }
            }
        }
        catch (Exception ex)
        {
            Debuger.LogError(ex.ToString());
            Debuger.LogError(ex.Message);
            activeData = null;
            onFinishAction(false);
        }
    }

    /// <summary>
    /// 检查横竖版图片路径。
    /// </summary>
    private static void checkAdDataSprite()
    {
        // Both image names must be present before any download starts, so a half-defined promotion
        // never loads one image.
        if (string.IsNullOrEmpty(adData.verticalBanner))
        {
            Debuger.LogError("Load ActiveAds Sprite error. Vertical name is null or empty.");
            activeData = null;
            adData = null;
            onFinishAction(false);
        }
        else if (string.IsNullOrEmpty(adData.HorizontalBanner))
        {
            Debuger.LogError("Load ActiveAds Sprite error. Horizontal name is null or empty.");
            activeData = null;
            adData = null;
            onFinishAction(false);
        }
        else
        {
            // Only the vertical image is requested here; setAdDataSprite starts the horizontal one
            // after the vertical succeeds, so the two load one after the other.
            loadAdDataSprite(adData.verticalBanner);
        }
    }

    /// <summary>
    /// 加载横竖版图片。
    /// </summary>
    private static void loadAdDataSprite(object spriteName)
    {
        // The parameter is object so that this method fits the Action<object> that
        // setAdDataSpriteCallBack invokes.
        string verticalName = Convert.ToString(spriteName);

        string targetPath = activeAdsPath + activeAdFolder + verticalName;

        string encodedURL = Uri.EscapeUriString(targetPath);

        Debuger.Log(string.Format("Load ActiveAds Sprite, name = {0} ; path = {1} .", verticalName, encodedURL));

        Methods.StartCoroutineWWW(encodedURL, setAdDataSprite);
    }

    /// <summary>
    /// 设定横竖版图片。
    /// </summary>
    private static void setAdDataSprite(WWW www)
    {
        try
        {
            if (www.error != null)
            {
                Debuger.LogError(string.Format("Load ActiveAds Sprite error. path = {0}, error = {1}", www.url, www.error));
                activeData = null;
                adData = null;
                onFinishAction(false);
            }
            else if (www.texture != null)
            {
                // Both downloads arrive in this one callback, so the URL is checked for the
                // vertical name, raw or escaped, to tell which image this texture is.
                if (www.url.Contains(adData.verticalBanner) || www.url.Contains(Uri.EscapeUriString(adData.verticalBanner)))
                {
                    // The sprite covers the whole texture, with its pivot at the bottom-left
                    // corner (Vector2.zero).
                    verticalSprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);

                    setAdDataSpriteCallBack(loadAdDataSprite, adData.HorizontalBanner);
                }
                else if (www.url.Contains(adData.HorizontalBanner) || www.url.Contains(Uri.EscapeUriString(adData.HorizontalBanner)))
                {
                    horizontalSprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);

                    // The chain reports success only here, after both sprites exist.
                    setAdDataSpriteCallBack(onFinishAction, true);
                }
            }
            else
            {
                Debuger.LogError("ActiveAds Sprite texture is null or empty.");
                activeData = null;
                adData = null;
                onFinishAction(false);
            }
        }
        catch (Exception ex)
        {
            Debuger.LogError(ex.ToString());
            Debuger.LogError(ex.Message);
        }
    }

    /// <summary>
    /// 加载资讯回呼。
    /// </summary>
    private static void setAdDataSpriteCallBack(Action<object> onCallBackFinish, object parmas)
    {
        // Logs the target method's name and the argument's type and value before invoking it,
        // which traces each step of the image chain.
        if (onCallBackFinish != null)
        {
            Debuger.Log(string.Format("SetAdDataSpriteCallBack succes : method name = {0}, parmas type = {1}, parmas value = {2}.",
                onCallBackFinish.Method.Name, parmas.GetType(), parmas));

            onCallBackFinish(parmas);
        }
        else
        {
            Debuger.Log("SetAdDataSpriteCallBack error : Method is null.");
        }
    }

    /// <summary>
    /// 检查完成的Action.
    /// </summary>
    private static Action<bool> onCheckFinshAction = null;

    /// <summary>
    /// 广告加载完成事件.
    /// </summary>
    private static void onFinishAction(object obj)
    {
        // Callers pass a boxed bool (true from cached or loaded images, false from any failure),
        // converted back here.
        bool isSuccess = Convert.ToBoolean(obj);

        // Clearing the callback after its one call means a check reports at most once, and a later
        // stray call finds nothing to invoke.
        if (onCheckFinshAction != null)
        {
            onCheckFinshAction(isSuccess);
            onCheckFinshAction = null;
        }
    }
}
