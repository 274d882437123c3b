using UnityEngine;

/// <summary>
/// The game's build settings (the GameSetting asset in Resources). Its values are those of the
/// settings file's GameSetting section, read as the asset is loaded; GameMain changes
/// e_GameRelease after the version check.
/// </summary>
public class GameSetting : ScriptableObject
{
    public eLOADINGMODE e_DataLoadingMode;
    public GameRelease e_GameRelease;
    public DepositMode e_DepositMode;
    public LinkMode e_LinkMode;
    public E_Country e_Language;
    public bool Debuglog;
    public int Version;

    /// <summary>
    /// Materials of a highlighted and of a grayed (disabled) button image.
    /// </summary>
    public Material HightLightMat;
    public Material GaryMat;

    public GameSetting()
    {
        UtilityConfig.ReadSettingSection("GameSetting", this);
        HightLightMat = Resources.Load<Material>("HightLightMat");
        GaryMat = Resources.Load<Material>("GaryMat");
    }
}
