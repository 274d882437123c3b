using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Quanotra table: cards that are drawn with the hall's vouchers, one voucher a card. A flipped
/// card shows the prize drawn and the other cards the prizes left in the pool; a fast draw draws
/// many at once and lists them. Prizes go to the personal record, and the marquee is told of them.
/// </summary>
public class QuanotraController : MonoBehaviour
{
    /// <summary>
    /// Vouchers that one card takes.
    /// </summary>
    public const int VOUCHER_ONE_DRAW = 1;

    public Cardmove[] m_Cards;
    public Quanotra_TextureController m_TextureController;
    public Quanotra_CardMask m_CardMask;
    public Quanotra_Record m_Record;
    public Quanotra_Speed m_Speed;
    public Quanotra_Shop m_Shop;
    public Text m_VoucherText;
    public Text m_DrawCountText;

    private bool m_isPlaying = false;
    private int m_player_Voucher = 0;
    private int m_drawCount = 0;
    private List<QuanotraDrawResult> m_restOfItems = new List<QuanotraDrawResult>();
    private List<QuanotraDrawResult> m_drawItems = new List<QuanotraDrawResult>();

    /// <summary>
    /// True from a draw request until its cards or list have been shown and recorded.
    /// </summary>
    public bool getQuanotraIsPlaying
    {
        get { return m_isPlaying; }
    }

    public int getPlayer_Voucher
    {
        get { return m_player_Voucher; }
    }

    /// <summary>
    /// Vouchers that the next draw takes.
    /// </summary>
    public int getPayNum
    {
        get { return VOUCHER_ONE_DRAW; }
    }

    public string getGameHallType
    {
        get { return User.instance.GameType; }
    }

    /// <summary>
    /// The price of one voucher of this hall, in money.
    /// </summary>
    public int getGameHallprice
    {
        get { return HallOption.getQuanotraVoucherNeedGoldCoin(); }
    }

    /// <summary>
    /// The prizes of the last draw, in order.
    /// </summary>
    public List<QuanotraDrawResult> getdrawItems
    {
        get { return m_drawItems; }
    }

    private QuanotraHallOption HallOption
    {
        get
        {
            return UIManager.instance.GetUI<QuanotraHallUI>().hallOptions.Find(option => option.getHalltype() == User.instance.GameType);
        }
    }

    private List<GameObject> AllCard
    {
        get
        {
            List<GameObject> cards = new List<GameObject>();
            foreach (Cardmove card in m_Cards)
            {
                cards.Add(card.gameObject);
            }
            return cards;
        }
    }

    private void OnEnable()
    {
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_SPIN_ROLLITEM_RESPONSE, OnItemsGot);
    }

    private void OnDisable()
    {
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_SPIN_ROLLITEM_RESPONSE);
    }

    /// <summary>
    /// The items got at the table (the vouchers bought) join the player's held items, by serial
    /// number.
    /// </summary>
    private void OnItemsGot(object obj)
    {
        SpinRollItemDataResponse response = obj as SpinRollItemDataResponse;
        if (response == null || response.getItemlist() == null)
        {
            return;
        }
        foreach (SSimpleItem item in response.getItemlist())
        {
            SSimpleItem held;
            if (User.instance.userData.SortItemDic.TryGetValue(item.getSn(), out held))
            {
                held.setCount(held.getCount() + item.getCount());
            }
            else
            {
                User.instance.userData.SortItemDic[item.getSn()] = item;
            }
        }
        UpdatePlayer_Voucher();
    }

    /// <summary>
    /// The vouchers that a draw took leave the held items.
    /// </summary>
    private void TakeVouchers(int count)
    {
        string voucherId = HallOption.getQuanotraVoucherId();
        foreach (SSimpleItem item in new List<SSimpleItem>(User.instance.userData.SortItemDic.Values))
        {
            while (count > 0 && item.getItemId() == voucherId && item.getCount() > 0)
            {
                ItemBoxController.Instance.TakeOne(item);
                count--;
            }
        }
    }

    /// <summary>
    /// The pool as the seat check gives it: every card shows one of the prizes left.
    /// </summary>
    public void SetRestOfItems(List<QuanotraDrawResult> restOfItems, int drawCount)
    {
        m_restOfItems = restOfItems ?? new List<QuanotraDrawResult>();
        SetDrawCount(drawCount);
        m_drawItems = new List<QuanotraDrawResult>();
        m_isPlaying = false;
        m_TextureController.setItemInfo(null, AllCard, null, m_restOfItems);
        UpdatePlayer_Voucher();
    }

    public void setHallRecordList(List<MarqueeTextContainer> records)
    {
        m_Record.setHallContent(records, true);
    }

    /// <summary>
    /// Counts the vouchers of this hall that the player holds and shows the count.
    /// </summary>
    public void UpdatePlayer_Voucher()
    {
        string voucherId = HallOption.getQuanotraVoucherId();
        int count = 0;
        foreach (SSimpleItem item in User.instance.userData.SortItemDic.Values)
        {
            if (item.getItemId() == voucherId)
            {
                count += item.getCount();
            }
        }
        m_player_Voucher = count;
        m_VoucherText.text = count.ToString("N0");
    }

    /// <summary>
    /// True when the player holds the vouchers of the next draw; else the shop opens to buy the
    /// rest.
    /// </summary>
    public bool IsVoucherEnough()
    {
        if (m_player_Voucher >= getPayNum)
        {
            return true;
        }
        m_Shop.gameObject.SetActive(true);
        return false;
    }

    /// <summary>
    /// Draws the clicked card: it turns over on the prize drawn, the other cards show the pool.
    /// </summary>
    public void DrawCard(Cardmove card)
    {
        if (m_isPlaying || m_CardMask.IsTempCard() || !IsVoucherEnough())
        {
            return;
        }
        m_isPlaying = true;
        SendDraw(VOUCHER_ONE_DRAW, delegate (SQuanotraDrawResponse response)
        {
            m_drawItems = response.getDrawItems();
            m_restOfItems = response.getRestOfItems();
            SetDrawCount(response.getDrawCount());
            m_TextureController.setItemInfo(card, AllCard, m_drawItems, m_restOfItems);
            card.CardOpen(() =>
            {
                m_CardMask.setTemp(card);
                m_CardMask.gameObject.SetActive(true);
                m_Record.setPlayerContent(m_drawItems);
                UpdatePlayer_Voucher();
                MARQUEEPOST();
                m_isPlaying = false;
            });
        });
    }

    /// <summary>
    /// The fast draw: count cards at once, listed by Quanotra_Speed, which records them when it has
    /// shown them all or is closed.
    /// </summary>
    public void setSpeedCount(int count)
    {
        if (m_isPlaying)
        {
            return;
        }
        m_isPlaying = true;
        SendDraw(count, delegate (SQuanotraDrawResponse response)
        {
            m_drawItems = response.getDrawItems();
            m_restOfItems = response.getRestOfItems();
            SetDrawCount(response.getDrawCount());
            m_Speed.gameObject.SetActive(true);
            m_Speed.setContent();
        });
    }

    /// <summary>
    /// Records the prizes of a fast draw and ends it.
    /// </summary>
    public void SpeedExchangeUpdateRecord()
    {
        m_Record.setPlayerContent(m_drawItems);
        m_TextureController.setItemInfo(null, AllCard, null, m_restOfItems);
        UpdatePlayer_Voucher();
        m_isPlaying = false;
    }

    /// <summary>
    /// Tells the server to put the prizes just won on the marquee.
    /// </summary>
    public void MARQUEEPOST()
    {
        MessageHandler.instance.send(MessageTypeID.C_SLOT_MARQUEEPOST, new SlotBasicGameMessageRequest());
    }

    /// <summary>
    /// The window size changed: the card faces are captured again.
    /// </summary>
    public void FullSenceChange()
    {
        m_TextureController.OpenCamera();
    }

    private void SetDrawCount(int drawCount)
    {
        m_drawCount = drawCount;
        m_DrawCountText.text = m_drawCount.ToString("N0");
    }

    private void SendDraw(int count, System.Action<SQuanotraDrawResponse> onDrawn)
    {
        CQuanotraDrawRequest request = new CQuanotraDrawRequest();
        request.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        request.setHalltype(getGameHallType);
        request.setCount(count);
        MessageHandler.instance.send(MessageTypeID.C_QUANOTRA_DRAW_REQUEST, MessageTypeID.S_QUANOTRA_DRAW_RESPONSE, request, delegate (object obj)
        {
            SQuanotraDrawResponse response = obj as SQuanotraDrawResponse;
            UIManager.instance.SetWaitingUIshow(false);
            if (response == null || !MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
            {
                m_isPlaying = false;
                return;
            }
            TakeVouchers(count);
            onDrawn(response);
        }, delegate (object obj)
        {
            UIManager.instance.SetWaitingUIshow(false);
            m_isPlaying = false;
        }, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE);
    }
}
