/// <summary>
/// What a stage is told as it is entered: the stage the game came from, and what it is asked to do.
/// </summary>
public class ChangeStageParamater
{
    public enum Value
    {
        NONE,
        OPEN_LOADINGUI,
    }

    public StageType fromStage;
    public Value value;

    public ChangeStageParamater(StageType fromStage, Value value)
    {
        this.fromStage = fromStage;
        this.value = value;
    }
}
