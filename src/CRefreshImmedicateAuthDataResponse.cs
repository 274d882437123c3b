/// <summary>
/// Holds three int error codes and an API error message, each behind a get/set pair, and formats
/// all four into one line of text.
/// </summary>
public class CRefreshImmedicateAuthDataResponse
{
    private int errorCode;
    private int httpErrCode;
    private int apiErrCode;
    private string apiErrMsg;

    public CRefreshImmedicateAuthDataResponse()
    {
    }

    public string getApiErrMsg()
    {
        return apiErrMsg;
    }

    public void setApiErrMsg(string apiErrMsg)
    {
        this.apiErrMsg = apiErrMsg;
    }

    public int getHttpErrCode()
    {
        return httpErrCode;
    }

    public void setHttpErrCode(int httpErrCode)
    {
        this.httpErrCode = httpErrCode;
    }

    public int getApiErrCode()
    {
        return apiErrCode;
    }

    public void setApiErrCode(int apiErrCode)
    {
        this.apiErrCode = apiErrCode;
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public override string ToString()
    {
        // Lists fields in declaration order. A null apiErrMsg formats as an empty string, so a
        // fresh instance gives "errorCode : 0, httpErrCode : 0, apiErrCode : 0, apiErrMsg :  "
        // with a trailing space.
        return string.Format("errorCode : {0}, httpErrCode : {1}, apiErrCode : {2}, apiErrMsg : {3} ", errorCode, httpErrCode, apiErrCode, apiErrMsg);
    }
}
