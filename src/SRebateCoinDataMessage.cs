using System.Collections.Generic;

/// <summary>
/// The rebates and rewards waiting in the bank, and the server time before which the client asks
/// again.
/// </summary>
public class SRebateCoinDataMessage
{
    public int errorCode;
    public long nextCheckTime;
    public SRebateData monthlyFeeDailyAwardRebate;
    public SRebateData weeklyFeeDailyAwardRebate;
    public List<SRebateData> commisonRebates;
    public List<SRebateData> uplineInviteRewardRebate;
}
