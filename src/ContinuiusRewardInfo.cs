/// <summary>
/// ContinuiusRewardInfo
/// Continuius reward information
/// </summary>
public class ContinuiusRewardInfo
{
    /// <summary>
    /// The IsReceive fields use 0 for not received and 1 for received.
    /// </summary>
    public int verifyReward;           //Verify reward
    public int purchaseReward;         //Purchase reward  
    public int verifyRewardIsReceive;  //verify reward state, 0 - not receive, 1 - have received
    public int purchaseRewardIsReceive;//purchase reward state, 0 - not receive, 1 - have received
}
