using System.Collections.Generic;

/// <summary>
/// The game server's offers for the deposit screen (S_PURCHASE_DATA_LIST_RESULT, and
/// S_PURCHASE_DATA_LIST_IOS_RESULT on iPhone): deposits, exchanges and fees together, which the
/// screen sorts into its deposit and exchange lists by their types.
/// </summary>
public class SPurchaseDataListResult : ISPurchaseDataListResult
{
    private List<SPurchaseItemInfo> purchaseDataList;

    public SPurchaseDataListResult()
    {
    }

    public IPurchaseItemInfo[] getPurchaseDataList()
    {
        return purchaseDataList.ToArray();
    }

    public void setPurchaseDataList(List<SPurchaseItemInfo> purchaseDataList)
    {
        this.purchaseDataList = purchaseDataList;
    }
}
