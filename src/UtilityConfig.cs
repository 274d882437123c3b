using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's settings, read from the settings file that ships in StreamingAssets: the game server's
/// address, the socket timeout and the addresses of the outside services. An address that is no
/// URL and no full path names a file under StreamingAssets; an empty one stands for a service that
/// does not exist.
/// </summary>
public static class UtilityConfig
{
    private const string SETTINGS_FILE = "Settings.json";

    private static JObject m_settings = null;
    private static GameSetting m_gameSetting = null;

    public static string SERVER_HOST = GetSettingSection("UtilityConfig").Value<string>("SERVER_HOST");
    public static int SERVER_PORT = GetSettingSection("UtilityConfig").Value<int>("SERVER_PORT");

    /// <summary>
    /// Seconds a request waits for its reply.
    /// </summary>
    public static float SOCKET_TIMEOUT = GetSettingSection("UtilityConfig").Value<float>("SOCKET_TIMEOUT");

    public static string ASSETBUNDLE_URL_ALPHA = GetLocation("ASSETBUNDLE_URL_ALPHA");
    public static string ASSETBUNDLE_URL_BETA = GetLocation("ASSETBUNDLE_URL_BETA");
    public static string ASSETBUNDLE_URL_RELEASE = GetLocation("ASSETBUNDLE_URL_RELEASE");
    public static string ASSETBUNDLE_URL_FORMAL = GetLocation("ASSETBUNDLE_URL_FORMAL");

    /// <summary>
    /// Base address of the account platform's web API.
    /// </summary>
    public static string PLAYER_PLATFORM_URL = GetLocation("PLAYER_PLATFORM_URL");

    /// <summary>
    /// Set from the version file: whether the server sends push notifications.
    /// </summary>
    public static bool IsServerPush = false;

    public static E_Language NOW_LANGUAGE
    {
        get { return (E_Language)GetGameSetting().e_Language; }
    }

    public static GameSetting GetGameSetting()
    {
        if (m_gameSetting == null)
            m_gameSetting = Resources.Load<GameSetting>("GameSetting");
        return m_gameSetting;
    }

    /// <summary>
    /// One section of the settings file.
    /// </summary>
    public static JToken GetSettingSection(string section)
    {
        if (m_settings == null)
            m_settings = JObject.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, SETTINGS_FILE)));
        return m_settings[section];
    }

    /// <summary>
    /// Sets the fields of target from one section of the settings file.
    /// </summary>
    public static void ReadSettingSection(string section, object target)
    {
        JsonConvert.PopulateObject(GetSettingSection(section).ToString(), target);
    }

    private static string GetLocation(string key)
    {
        string location = GetSettingSection("UtilityConfig").Value<string>(key);
        if (string.IsNullOrEmpty(location) || location.Contains("://") || Path.IsPathRooted(location))
            return location;
        return Path.Combine(Application.streamingAssetsPath, location);
    }

    /// <summary>
    /// The folder name of this device's builds: PC, Android or IOS.
    /// </summary>
    private static string DeviceTag
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "IOS";
                default:
                    return "PC";
            }
        }
    }

    /// <summary>
    /// The version file's tag of the entry for this device, e.g. PC_UpdateType.
    /// </summary>
    public static string getDeviceTagNameChange(string tagName)
    {
        return DeviceTag + "_" + tagName;
    }

    public static string getDeviceTagStr_Version()
    {
        return getDeviceTagNameChange("Version");
    }

    public static string getDeviceTagStr_UpdataURL()
    {
        return getDeviceTagNameChange("UpdataURL");
    }

    public static string getVersionControlXmlPath()
    {
        return GetLocation("VERSION_CONTROL_XML");
    }

    /// <summary>
    /// The asset bundle folder of the link mode: its root with root set, else this device's
    /// folder in it.
    /// </summary>
    public static string getAssetBundleLink(bool root)
    {
        string link = string.Empty;
        switch (GetGameSetting().e_LinkMode)
        {
            case LinkMode.ALPHA:
                link = ASSETBUNDLE_URL_ALPHA;
                break;
            case LinkMode.BETA:
                link = ASSETBUNDLE_URL_BETA;
                break;
            case LinkMode.FORMAL:
                if (GetGameSetting().e_GameRelease == GameRelease.FORMAL_QA)
                    link = ASSETBUNDLE_URL_RELEASE;
                else
                    link = ASSETBUNDLE_URL_FORMAL;
                break;
        }

        if (root)
            return link;
        return link + DeviceTag + "/";
    }

    public static string PushNotifyServiceURL()
    {
        return GetLocation("PUSH_NOTIFY_SERVICE_URL");
    }

    public static string getActiveAdsPath()
    {
        return GetLocation("ACTIVE_ADS_PATH");
    }

    /// <summary>
    /// Resources folder of the sound effects.
    /// </summary>
    public static string getAudioSoundPath()
    {
        return "Audio/Sound/";
    }

    /// <summary>
    /// Resources folder of the music.
    /// </summary>
    public static string getAudioBGMPath()
    {
        return "Audio/BGM/";
    }

    /// <summary>
    /// PlayerPrefs key of the player's group notify settings.
    /// </summary>
    public static string getGroupNotifySetKey()
    {
        return "GroupNotifySet_" + NotifyCenter.instance.strID;
    }

    /// <summary>
    /// Adds the line to the error log in the persistent data folder.
    /// </summary>
    public static void WriteErrorCode(string errorCode)
    {
        File.AppendAllText(Path.Combine(Application.persistentDataPath, "ErrorCode.txt"), errorCode + Environment.NewLine);
    }
}
