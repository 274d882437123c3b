using Newtonsoft.Json.Linq;

/// <summary>
/// The common game rules (gift fee, gift minimum, gift level, ...), from the settings file's
/// CommonSettings section, keyed by the CommonSettingsType name.
/// </summary>
public class CommonSettingsTool
{
    /// <summary>
    /// The value of the setting, or null when the settings file has none.
    /// </summary>
    public string GetSettingValue(CommonSettingsType type)
    {
        return UtilityConfig.GetSettingSection("CommonSettings").Value<string>(type.ToString());
    }
}
