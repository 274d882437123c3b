/// <summary>
/// The game's stages. Each value names the BasicStage class that StageManager makes for it.
/// </summary>
public enum StageType
{
    [StringValue("LoginStage")]
    STAGE_LOGIN,

    [StringValue("CreatePlayerStage")]
    STAGE_CREATE_PLAYER,

    [StringValue("MainStage")]
    STAGE_MAIN,
}
