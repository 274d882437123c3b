using System.Collections;

/// <summary>
/// The basic settings table: for each game type (the hall list's names, such as "FRUIT"), the
/// game's display name and the id of the server module that runs it.
/// </summary>
public class BasicSetting_AMFConfig : AMFConfigLoader
{
    private static BasicSetting_AMFConfig m_instance = null;
    private AMF.AMFObject gameInfoMap = new AMF.AMFObject();

    private BasicSetting_AMFConfig()
    {
        LoadData();
    }

    public static BasicSetting_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BasicSetting_AMFConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData()
    {
        LoadFromPath("BasicSettingBin.bin");
        if (amfConfigData.Contains("gameInfoMap"))
            gameInfoMap = (AMF.AMFObject)amfConfigData["gameInfoMap"];
    }

    /// <summary>
    /// The display name of a game type; empty for a type the table does not hold.
    /// </summary>
    public string GetGameName(string gameType)
    {
        return GetGameValue(gameType, "gameName");
    }

    /// <summary>
    /// The server module id of a game; empty for a game the table does not hold.
    /// </summary>
    public string GetModuleID(string gameName)
    {
        return GetGameValue(gameName, "moduleId");
    }

    private string GetGameValue(string gameType, string key)
    {
        Hashtable gameInfo = gameInfoMap[gameType] as Hashtable;
        if (gameInfo == null || !gameInfo.Contains(key))
            return string.Empty;
        return gameInfo[key].ToString();
    }
}
