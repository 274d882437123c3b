using System.Collections.Generic;

/// <summary>
/// The answer to C_TERMINATED_ACCOUNT_LIST_REQUEST: the error code, the page of suspended accounts
/// asked for and how many there are in all.
/// </summary>
public class STerminatedAccountListResponse
{
    private int errorCode;
    private List<TerminatedAccountData> accounts;
    private int totalCount;

    public STerminatedAccountListResponse()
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

    public List<TerminatedAccountData> getAccounts()
    {
        return accounts;
    }

    public void setAccounts(List<TerminatedAccountData> accounts)
    {
        this.accounts = accounts;
    }

    public int getTotalCount()
    {
        return totalCount;
    }

    public void setTotalCount(int totalCount)
    {
        this.totalCount = totalCount;
    }
}
