using System.Collections;

/// <summary>
/// The data that differs by country and language: the mobile number pattern of each dialing
/// code, the string-table text that replaces each account platform error, and the Facebook share
/// link of each language.
/// </summary>
public class MultiCountry_DataConfig : AMFConfigLoader
{
    private static MultiCountry_DataConfig m_instance = null;

    private MultiCountry_DataConfig()
    {
        LoadFromPath("MultiCountryDataBin.bin");
    }

    private static MultiCountry_DataConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MultiCountry_DataConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The pattern that a mobile number of the dialing code (such as "886") must match.
    /// </summary>
    public static string PlayerPlatform_MobileRole(string countryStr)
    {
        return ((Hashtable)instance.amfConfigData["mobileRuleMap"])[countryStr].ToString();
    }

    /// <summary>
    /// The text of the current language for an account platform error code, or empty when the
    /// table has none for it.
    /// </summary>
    public static string Platform_ErrorMsgGet(string errorCode)
    {
        object stringID = ((Hashtable)instance.amfConfigData["platformErrorMsgMap"])[errorCode];
        if (stringID == null)
            return string.Empty;
        return StringTable_AMFConfig.instance.GetString(System.Convert.ToInt32(stringID));
    }

    public static string FacebookShare_LinkName()
    {
        return FacebookShareValue("linkName");
    }

    public static string FacebookShare_Link()
    {
        return FacebookShareValue("link");
    }

    public static string FacebookShare_Picture()
    {
        return FacebookShareValue("picture");
    }

    /// <summary>
    /// A value of the current language's Facebook share entry.
    /// </summary>
    private static string FacebookShareValue(string key)
    {
        Hashtable shareMap = (Hashtable)instance.amfConfigData["facebookShareMap"];
        Hashtable share = (Hashtable)shareMap[((int)UtilityConfig.NOW_LANGUAGE).ToString()];
        return share[key].ToString();
    }
}
