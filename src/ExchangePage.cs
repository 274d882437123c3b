/*
 * Handles the exchange page: it builds the item list from User.ExchangeDataDic and turns a click
 * on an entry into a server request. Gold exchanges and weekly and monthly fees each pass the same
 * gate before a yes/no confirmation sends the request. The gate refuses while a bet is in play,
 * then checks the BILLING_TRANS_POINT limit. Every response goes through RecvExchange, which
 * writes VIP level, experience, balance and end times, refreshes the deposit panel and list, and
 * shows the success text. A free exchange opens an input field whose amount follows the gold
 * exchange path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ExchangePage : MonoBehaviour
{
    /// <summary>
    /// Wraps the free-amount input; Open clears the field whether it shows or hides it.
    /// </summary>
    [Serializable]
    private class ExchangeInput
    {
        [SerializeField]
        private GameObject exchangeInput;

        [SerializeField]
        private InputField inputField;

        public void Open(bool open = true)
        {
            inputField.text = string.Empty;
            exchangeInput.SetActive(open);
        }

        public string InputText { get { return inputField.text; } }
    }

    [SerializeField]
    private DepositScrollRect depositScrollRect;

    [SerializeField]
    private ExchangeInput exchangeInput;

    [SerializeField]
    private DepositUIComponent deposit;

    private void Awake()
    {
        // The list is built once from whatever ExchangeDataDic holds when the page wakes;
        // RecvExchange rebuilds it after each successful exchange.
        depositScrollRect.UpdateGridItemList(User.instance.ExchangeDataDic);
    }

    public void ClickExchangeCoinBtn(GameObject obj)
    {
        // The clicked object's name is the dictionary key set by DepositScrollRect; an unknown
        // name throws KeyNotFoundException.
        IPurchaseItemInfo info = User.instance.ExchangeDataDic[obj.name];

        MessageBoxUI messageBox = UIManager.instance.GetUI<MessageBoxUI>();

        // DEPOSIT items match no case, so clicking one does nothing.
        switch ((PurchaseType)info.getType())
        {
            case PurchaseType.EXCHANGE:
                // The price is converted to int and back to text, e.g. 500 becomes "500", and that
                // string is used for both the confirmation text and the request amount.
                int tempInt = Convert.ToInt32(info.getFromValue());
                exchangeDefaultGoldCoin(tempInt.ToString());
                break;
            case PurchaseType.MONTH:
                exchangeMonthFee();
                break;
            case PurchaseType.WEEK:
                exchangeWeekFee();
                break;
            case PurchaseType.FREE_EXCHANGE:
                exchangeInput.Open(true);
                break;
        }
    }

    private void exchangeDefaultGoldCoin(string pointNum)
    {
        string content = string.Empty;
        // Each exchange method repeats this three-way gate: a bet in progress shows an OK box, an
        // active billing transfer limit shows its message, and only otherwise is the confirmation
        // shown.
        if(GameManager.instance.IsPlayingInBetState())
        {
            UIManager.instance.GetUI < MessageBoxUI > ().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1301038), MessageBoxType.BOX_OK,
                null, null, null, null, false, null, true, 7, 548);
        }
        else if(InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_TRANS_POINT))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(
                GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_TRANS_POINT);
        }
        else
        {
            // On YES, ReqExchangeGoldCoin runs and casts its argument back to BankRequest. The
            // request built here carries the amount parsed with Convert.ToInt64.
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(String.Format(StringTable_AMFConfig.instance.GetString(1301039), pointNum), MessageBoxType.BOX_YES_NO,
                null, ReqExchangeGoldCoin, null, new BankRequest(0, Convert.ToInt64(pointNum), string.Empty, string.Empty, string.Empty), false, null, true, 7, 548);    
        }
    }

    private void ReqExchangeGoldCoin(object obj)
    {
        BankRequest msg = obj as BankRequest;
        HotKeyManager.TextInput = false;
        // The number passed to RecvExchange is both the string-table key of the success text and
        // the selector for which end time to store.
        MessageHandler.instance.send(MessageTypeID.C_BANK_CHANGE_POINT_TO_GOLD_REQUEST, MessageTypeID.S_BANK_CHANGE_POINT_TO_GOLD_RESPONSE, msg, r => { RecvExchange(r, 21920); }, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE, 0F);
    }

    private void exchangeMonthFee()
    {
        if(GameManager.instance.IsPlayingInBetState())
        {
            UIManager.instance.GetUI < MessageBoxUI > ().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1301038), MessageBoxType.BOX_OK,
                null, null, null, null, false, null, true, 7, 548);
        }
        else if(InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_TRANS_POINT))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(
                GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_TRANS_POINT);
        }
        else
        {
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1301037), MessageBoxType.BOX_YES_NO, 
                null, ReqExchangeMonthFee, null, null, false, null, true, 7, 548);    
        }
    }

    private void exchangeWeekFee()
    {
        if(GameManager.instance.IsPlayingInBetState())
        {
            UIManager.instance.GetUI < MessageBoxUI > ().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1301038), MessageBoxType.BOX_OK,
                null, null, null, null, false, null, true, 7, 548);
        }
        else if(InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_TRANS_POINT))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(
                GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_TRANS_POINT);
        }
        else
        {
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(60200125), MessageBoxType.BOX_YES_NO,
                null, ReqExchangeWeekFee, null, null, false, null, true, 7, 548);    
        }
    }
    
    private void ReqExchangeWeekFee(object obj)
    {
        BankBuyFeeRequest msg = new BankBuyFeeRequest();
        msg.type = 4;
        MessageHandler.instance.send(MessageTypeID.C_BANK_BUY_FEE_REQUEST, MessageTypeID.S_BANK_BUY_FEE_RESPONSE, msg, r => { RecvExchange(r, 60200126); }, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE, 0F);
    }

    private void ReqExchangeMonthFee(object obj)
    {
        MessageHandler.instance.send(MessageTypeID.C_BANK_MONTHLY_FEE_REQUEST, MessageTypeID.S_BANK_MONTHLY_FEE_RESPONSE, null, r => { RecvExchange(r, 21921); }, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE, 0F);
    }

    private void RecvExchange(object obj, int msg)
    {
        IBankResponse response = obj as IBankResponse;
        // A response of another type, or a failing error code, ends handling with no state change.
        if (response == null) { return; }

        if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.GetErrorCode().ToString(), MessageBoxPos.Msg))
        {
            return;
        }

        User.instance.userData.VIP = response.GetVip();
        User.instance.userData.VIPExp = response.GetVipExp();
        deposit.vipInfo.Balance = response.GetAccountCashPoint();



        // The end time is stored only when positive, and only for the month (21921) or week
        // (60200126) keys. A gold exchange passes neither key, so both end times stay as they are.
        if (response.GetEndTime() > 0)
        {
            switch (msg)
            {
                case 21921:
                    {
                        DepositScrollRect.monthEndTime = response.GetEndTime();
                        break;
                    }
                case 60200126:
                    {
                        DepositScrollRect.weekEndTime = response.GetEndTime();
                        break;
                    }
            }
        }

        // The VIP panel and list are refreshed after the new values are written, so entries show
        // the updated end times.
        deposit.VipInfoUIUpdate(true);
        depositScrollRect.UpdateGridItemList(User.instance.ExchangeDataDic);

        UIManager.instance.GetUI<MessageBoxUI>().ShowLobbyWindow(StringTable_AMFConfig.instance.GetString(msg), MessageBoxType.BOX_OK,
            o =>
            {
                exchangeInput.Open(false);
                depositScrollRect.showDailyRewardUI(o);
            }
            ,null,null,null,false);

        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin, false, 0f, 0.8f);
    }

    public void ClickExchangeInputBtn()
    {
        // Empty input is ignored; any other text goes through the same gate and confirmation as a
        // fixed-price gold exchange.
        if (String.IsNullOrEmpty(exchangeInput.InputText)) { return; }
        exchangeDefaultGoldCoin(exchangeInput.InputText);
    }
}
