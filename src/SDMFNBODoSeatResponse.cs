using UnityEngine;

/// <summary>
/// Seat response data for this game. errorCode defaults to 0.
/// </summary>
public class SDMFNBODoSeatResponse : ISDMGameNameDoSeatResponse, IErrorCode
{
    /// <summary>
    /// 錯誤碼
    /// </summary>
    private int errorCode = 0;

    /// <summary>
    /// 回執模塊ID
    /// </summary>
    private string targeModuleID;

    /// <summary>
    /// 大廳類型
    /// </summary>
    private string halltype;

    /// <summary>
    /// 座位ID
    /// </summary>
    private string seatID;

    /// <summary>
    /// 機台ID
    /// </summary>
    private int machineid;

    #region GET IMPL
    /// <summary>
    /// Hall type string as sent by the server.
    /// </summary>
    public string getHalltype()
    {
        return this.halltype;
    }
    public void setHalltype(string halltype)
    {
        this.halltype = halltype;
    }
    #endregion GET IMPL

    /// <summary>
    /// Error code checked through MessageErrorCodeManager, as with the other responses.
    /// </summary>
    public int getErrorCode()
    {
        return this.errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    /// <summary>
    /// 回執模塊ID GET
    /// </summary>
    /// <returns>回執模塊ID</returns>
    public string getTargeModuleID()
    {
        return this.targeModuleID;
    }

    /// <summary>
    /// 回執模塊ID SET
    /// </summary>
    /// <param name="targeModuleID">回執模塊ID</param>
    public void setTargeModuleID(string targeModuleID)
    {
        this.targeModuleID = targeModuleID;
    }

    /// <summary>
    /// 座位ID GET
    /// </summary>
    /// <returns>座位ID</returns>
    public string getSeatID()
    {
        return this.seatID;
    }

    /// <summary>
    /// 座位ID SET
    /// </summary>
    /// <param name="seatID">座位ID</param>
    public void setSeatID(string seatID)
    {
        this.seatID = seatID;
    }

    /// <summary>
    /// 機台ID GET
    /// </summary>
    /// <returns>機台ID</returns>
    public int getMachineid()
    {
        return this.machineid;
    }

    /// <summary>
    /// 機台ID SET
    /// </summary>
    /// <param name="machineid">機台ID</param>
    public void setMachineid(int machineid)
    {
        this.machineid = machineid;
    }
}
