/*
 * A voucher purchase window. On open it reads the unit price from the controller and prefills the
 * gap between what is needed and what the player holds. CombinClick validates the amount and the
 * player's money, then asks for confirmation; REQUEST sends the purchase using the amount kept in
 * count. RESPONSE hides the waiting indicator and, on success, refreshes the controller's voucher
 * count and closes the window.
 */
using Sw8Share;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Quanotra_Shop : MonoBehaviour 
{
    public Text Title;
    public Text Info;
    public InputField m_InputFile;
    public ButtonEx CombinBtn;
    public ButtonEx CancleBtn;

    public QuanotraController m_conTroller;
    public GameObject Mask;
    //--------------------------
    private int Shop_Money = 0;
    /// <summary>
    /// Holds the validated amount between CombinClick and the confirmation callback REQUEST.
    /// </summary>
    private int count = 0;

    //Window Open-------------------------------
    void OnEnable ()
    {
        HotKeyManager.Escmanger.Add(CloseWindow);

        Shop_Money = m_conTroller.getGameHallprice;

        count = 0;

        // For example, 10 needed and 3 held prefills 7; if the player already holds enough, the
        // field is left empty.
        int num = m_conTroller.getPayNum - m_conTroller.getPlayer_Voucher;
        m_InputFile.text = num > 0 ? num.ToString() : string.Empty;

        // The B hotkey mode is set only while this window is open; OnDisable resets it to none.
        HotKeyManager.NowUse = HotKeyManager.UseKey.KeyB;
    }

    //Window Close-------------------------------
    void OnDisable()
    {
        HotKeyManager.Escmanger.Remove(CloseWindow);

        HotKeyManager.NowUse = HotKeyManager.UseKey.none;
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void CombinClick()
    {
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
        
        if (string.IsNullOrEmpty(m_InputFile.text))
        {
            ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010022), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
            return;
        }

        count = int.Parse(m_InputFile.text);
        if (count <= 0)
        {            
            ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010023), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
            return;
        }

        // Total cost is the amount times the unit price; for example, 7 at 500 each needs at least
        // 3500 money.
        if (User.instance.userData.Money < count*Shop_Money)
        {            
            ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(11200), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
            return;
        }

        // REQUEST is the callback handed to this yes/no box, which shows the total cost.
        ui.ShowSystemWindow(string.Format(StringTable_AMFConfig.instance.GetString(6010024), (count * Shop_Money).ToString("N0")), MessageBoxType.BOX_YES_NO, null, REQUEST, null, null, false, null, true);
    }

    private void REQUEST(object obj)
    {
        CQuanotraBuyVoucherRequest requestVO = new CQuanotraBuyVoucherRequest();
        requestVO.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        requestVO.setHalltype(m_conTroller.getGameHallType);
        requestVO.setCount(count);
        // RESPONSE handles the reply, and RecvTimeOut runs if no reply arrives in time.
        MessageHandler.instance.send(MessageTypeID.C_QUANOTRA_BUY_VOUCHER_REQUEST, MessageTypeID.S_QUANOTRA_BUY_VOUCHER_RESPONSE, requestVO, RESPONSE, RecvTimeOut, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE);
    }

    private void RESPONSE(object obj)
    {
        SQuanotraBuyVoucherResponse responseVO = obj as SQuanotraBuyVoucherResponse;

        // Hidden before the checks, so the waiting indicator clears even on a null or failed
        // reply.
        UIManager.instance.SetWaitingUIshow(false);

        if (responseVO == null) return;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(responseVO.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            return;
        }

        m_conTroller.UpdatePlayer_Voucher();
        CloseWindow();
    }

    private void RecvTimeOut(object obj)
    {
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
        ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010026), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
        UIManager.instance.SetWaitingUIshow(false);
    }
}
