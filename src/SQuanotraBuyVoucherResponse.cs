using UnityEngine;

/// <summary>
/// Voucher purchase response. Only the error code is read by Quanotra_Shop; buyCount and voucher id are
/// not used there.
/// </summary>
public class SQuanotraBuyVoucherResponse
{
    /// <summary> 錯誤碼 </summary>
    private int errorCode;

    /// <summary> 購票張數  >= 1 </summary>
    private int buyCount;

    /// <summary> 購票券ID </summary>
    private string quanotraVoucherId;

    /// <summary>
    /// 錯誤碼 GET
    /// </summary>
    /// <returns>錯誤碼</returns>
    public int getErrorCode()
    {
        return this.errorCode;
    }

    /// <summary>
    /// 錯誤碼 SET
    /// </summary>
    /// <param name="errorCode">錯誤碼</param>
    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    /// <summary>
    /// 購票張數 (大於等於一張) GET
    /// </summary>
    /// <returns>購票張數 (大於等於一張)</returns>
    public int getBuyCount()
    {
        return this.buyCount;
    }

    /// <summary>
    /// 購票張數 (大於等於一張) SET
    /// </summary>
    /// <param name="buyCount">購票張數 (大於等於一張)</param>
    public void setBuyCount(int buyCount)
    {
        this.buyCount = buyCount;
    }

    /// <summary>
    /// 購票券ID GET
    /// </summary>
    /// <returns>購票券ID</returns>
    public string getQuanotraVoucherId()
    {
        return this.quanotraVoucherId;
    }

    /// <summary>
    /// 購票券ID SET
    /// </summary>
    /// <param name="quanotraVoucherId">購票券ID</param>
    public void setQuanotraVoucherId(string quanotraVoucherId)
    {
        this.quanotraVoucherId = quanotraVoucherId;
    }
}
