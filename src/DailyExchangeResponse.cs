/*
 * Error code plus exchange records; the list starts empty, not null.
 */
using System.Collections.Generic;
public class DailyExchangeResponse
{
    public int errorCode;
    public List<DailyExchange> dExchange = new List<DailyExchange>();
}
