using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The deposit page of the deposit screen. With the official web payment
/// (DepositUIComponent.isOfficalWeb) it lists the account platform's payment methods: a click goes
/// into a method's sub-methods or products and at last opens the platform's payment page, and Back
/// goes up a level. Otherwise it lists the server's deposit offers (User.PurchaseDataDic), which are
/// bought in the app store. The offer cells are named after the offers' ids.
/// </summary>
public class DepositPage : MonoBehaviour
{
    /// <summary>
    /// The platform's answer to the payment methods query.
    /// </summary>
    [Serializable]
    private class PaymentMethodList
    {
        public DepositMethods[] payment_methods;
    }

    /// <summary>
    /// The app store's answer to a purchase: true when it was paid. No app store is linked in
    /// this build, so every purchase comes back unpaid.
    /// </summary>
    public static Func<IPurchaseItemInfo, bool> StorePurchase = info => false;

    [SerializeField]
    private DepositScrollRect depositScrollRect;

    [SerializeField]
    private ApkDepositScrollRect apkDepositScrollRect;

    private void OnEnable()
    {
        if (!DepositUIComponent.isOfficalWeb)
        {
            depositScrollRect.UpdateGridItemList(User.instance.PurchaseDataDic);
            return;
        }

        UIManager.instance.SetWaitingUIshow(true, 0, false, 0);
        (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).GetUserOpenID(() =>
        {
            Dictionary<string, string> query = new Dictionary<string, string>();
            query["open_id"] = User.instance.OpenID;
            PlayerPlatform.Instance.PlayerGetPaymentMethods(query, OnPaymentMethods);
        });
    }

    /// <summary>
    /// A failed query leaves only the methods of the screen's own settings.
    /// </summary>
    private void OnPaymentMethods(string json)
    {
        DepositMethods[] methods = new DepositMethods[0];
        if (!string.IsNullOrEmpty(json) && json != "error")
        {
            PaymentMethodList list = JsonUtility.FromJson<PaymentMethodList>(json);
            if (list.payment_methods != null)
            {
                methods = list.payment_methods;
            }
        }
        apkDepositScrollRect.UpdateGridItemList(methods);
        UIManager.instance.SetWaitingUIshow(false, 0, false, 0);
    }

    /// <summary>
    /// The clicked cell's name is the offer's id.
    /// </summary>
    public void ClickDepositBtn(GameObject obj)
    {
        if (DepositUIComponent.isOfficalWeb)
        {
            apkDepositScrollRect.OnItemClick(obj.name);
            return;
        }

        IPurchaseItemInfo info = User.instance.PurchaseDataDic[obj.name];
        // The coins bought come from the game server; the client only reports an unpaid purchase.
        LoginConfig.IsPurchaseStatus = true;
        bool paid = StorePurchase(info);
        LoginConfig.IsPurchaseStatus = false;
        if (!paid)
        {
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1301060), MessageBoxType.BOX_OK);
        }
    }

    public void ClickBackBtn()
    {
        if (DepositUIComponent.isOfficalWeb)
        {
            apkDepositScrollRect.Back();
        }
    }
}
