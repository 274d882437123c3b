using System.Collections.Generic;

/// <summary>
/// The Quanotra halls that the lobby lists, one option for each hall type.
/// </summary>
public class SQuanotraHallListResponse : IErrorCode
{
    private int errorCode;
    private List<QuanotraHallOption> hallOptions;

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<QuanotraHallOption> getHallOptions()
    {
        return hallOptions;
    }

    public void setHallOptions(List<QuanotraHallOption> hallOptions)
    {
        this.hallOptions = hallOptions;
    }
}
