/*
 * Carries one hall broadcast: an error code and a list of records, which Quanotra_Record appends
 * to its hall log after checking the code.
 */
using System.Collections.Generic;
using UnityEngine;

public class SQuanotraBroadCastHallRecord
{
    /// <summary>
    /// 錯誤碼
    /// </summary>
    private int errorCode;

    /// The records.
    private List<MarqueeTextContainer> records;

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<MarqueeTextContainer> getRecords()
    {
        return records;
    }

    public void setRecords(List<MarqueeTextContainer> records)
    {
        this.records = records;
    }
}
