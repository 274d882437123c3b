/// <summary>
/// A lobby system that shows a red point, by the type number that the red-point store and the
/// server's S_REDPOINT_UPDATE use (the same numbers as MainStageUI.Notifytype).
/// </summary>
public enum RedPointSystemType
{
    BANK = 4,
}
