/*
 * Exposes one method returning gain rate entries as a List of SGainRateData.
 */
using System.Collections.Generic;

public interface IGainRateDatas
{
    List<SGainRateData> getGainRateDatas(); //取得倍率資料
}
