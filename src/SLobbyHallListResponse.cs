/*
 * Holder for the lobby hall-list reply: an error code, the hall list and a two-level map of
 * activity settings. Each is stored and returned by get/set pairs without checks, so unset fields
 * read 0 or null.
 */
using System.Collections.Generic;

/// <summary>
/// The lobby's game list and each game's activity settings.
/// </summary>
public class SLobbyHallListResponse
{
    private int errorCode;
    private List<SHallTypeData> dataList;
    /// <summary>
    /// Two string keys lead to one GameActivitySettings; the getter returns this dictionary object
    /// itself, so edits made through it change this reply.
    /// </summary>
    private Dictionary<string, Dictionary<string, GameActivitySettings>> gameActivitySettings;

    public SLobbyHallListResponse()
    {
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<SHallTypeData> getDataList()
    {
        return dataList;
    }

    public void setDataList(List<SHallTypeData> dataList)
    {
        this.dataList = dataList;
    }

    public Dictionary<string, Dictionary<string, GameActivitySettings>> getGameActivitySettings()
    {
        return gameActivitySettings;
    }

    public void setGameActivitySettings(Dictionary<string, Dictionary<string, GameActivitySettings>> gameActivitySettings)
    {
        this.gameActivitySettings = gameActivitySettings;
    }
}
