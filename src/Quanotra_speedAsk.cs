/*
 * Asks for a voucher amount, prefilled with up to 100 of the player's vouchers, and passes it to
 * the controller's setSpeedCount once it has been validated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Quanotra_speedAsk : MonoBehaviour 
{
    public QuanotraController m_conTroller;
    public InputField m_InputFile;

    private int payCount = 100;

    void OnEnable()
    {
        HotKeyManager.Escmanger.Add(CloseWindow);

        // The prefill is the smaller of 100 and the vouchers held; for example, 40 vouchers
        // prefill 40.
        payCount = 100;

        if (m_conTroller.getPlayer_Voucher < payCount)
            payCount = m_conTroller.getPlayer_Voucher;

        m_InputFile.text = payCount.ToString();
    }

    void OnDisable ()
    {
        HotKeyManager.Escmanger.Remove(CloseWindow);
    }

    public void CombinClick()
    {
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();

        // Checks run in this order: empty or non-positive (6010048), more than held (6010045), the
        // controller's IsVoucherEnough check (which closes the window silently on failure), then
        // over 100 (6010047).
        if (string.IsNullOrEmpty(m_InputFile.text))
        {
            ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010048), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
            return;
        }

        int count = int.Parse(m_InputFile.text);

        if (count <= 0)
        {
            ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010048), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
            return;
        }

        if (m_conTroller.getPlayer_Voucher < count)
        {
            ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010045), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
            return;
        }

        if (!m_conTroller.IsVoucherEnough())
        {
            CloseWindow();
            return;
        }

        // Because this check runs last, a player holding 150 who enters 120 passes the earlier
        // checks and only then gets this message.
        if (count > 100)
        {
            ui.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010047), MessageBoxType.BOX_OK, null, null, null, null, false, null, true);
            return;
        }

        m_conTroller.setSpeedCount(count);

        CloseWindow();
    }    

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
