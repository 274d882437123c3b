/*
 * Drives one cell of a scrolling seat list. ScrollCellIndex records the cell's index and the
 * SeatList from SeatListUI, then calls UpdateData. SetState turns a seat's numeric state into
 * screen, lamp, gender and flag visuals plus the button colours. Clicks and pointer events go to
 * that SeatList to open the history panel or a hover info box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class SeatItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public enum State
    {
        Empty,
        Boy,
        Girl,
        Saveself,
        Save
    }

    public Text textNum;
    public Button button;
    public ColorBlock colorNormal;
    public ColorBlock colorKeep;
    public GearsSprite screen;
    public GearsSprite machineLight;
    public GearsSprite machineUnlighe;
    public GearsSprite machineGender;
    public Image flag;

    private SeatList seatList;
    private ISeatInfo seatInfo;
    /// <summary>
    /// Stays -1 until ScrollCellIndex assigns the cell's position, which OnClick passes on to
    /// SeatList.
    /// </summary>
    private int index = -1;

    /// <summary>
    /// seatList is only assigned here, so OnClick needs this call to have run first.
    /// </summary>
    void ScrollCellIndex(int index)
    {
        this.index = index;
        seatList = UIManager.instance.GetUI<SeatListUI>().seatList;
        UpdateData();
    }

    /// <summary>
    /// Picks the kept or normal colour block and skips the assignment when the button already has
    /// it.
    /// </summary>
    void Saveself(bool isSave)
    {
        ColorBlock cb = isSave ? colorKeep : colorNormal;
        if (cb == button.colors) return;
        button.colors = cb;
    }

    /// <summary>
    /// The screen index is 0 for states 0, 1 and 4, and for states 2 and 3 it is 2 on the player's
    /// own seat, 1 otherwise. Lamp sprites are chosen by gainRateID, with a fallback to 0 when it
    /// is beyond the array, e.g. gainRateID 5 with 3 sprites gives index 0. The gender sprite shows
    /// only for states 1 and 4.
    /// </summary>
    void SetState(int gainRateID, int state, bool isGender)
    {
        bool isSelfSeat = seatInfo != null && seatInfo.getGuid() == User.instance.str_guid;
        switch (state)
        {
            case 0:
            case 1:
            case 4:
                screen.index = 0;
                break;
            case 2:
            case 3:
                if (isSelfSeat)
                {
                    screen.index = 2;
                }
                else
                {
                    screen.index = 1;
                }
                break;
        }

        switch (state)
        {
            case 0:
                machineGender.index = 0;
                if(machineUnlighe.array.Length > gainRateID)
                {
                    machineUnlighe.index = gainRateID;
                }else
                {
                    machineUnlighe.index = 0;
                }
                
                break;
            case 1:
            case 4:
                if (machineLight.array.Length > gainRateID)
                {
                    machineLight.index = gainRateID;
                }
                else
                {
                    machineLight.index = 0;
                }
                machineGender.index = isGender? 1 : 2;
                break;
            case 2:
            case 3:
                machineGender.index = 0;
                if (machineLight.array.Length > gainRateID)
                {
                    machineLight.index = gainRateID;
                }
                else
                {
                    machineLight.index = 0;
                }
                break;
        }
        // The flag is visible only in state 4; every other state makes it fully transparent.
        flag.color = state == 4 ? Color.white : Color.white * 0;

        // Only the player's own seat in state 2 gets the kept colours. Own seats in state 3 use
        // the normal block.
        if (isSelfSeat && state == 2)
        {
            Saveself(true);
        }else
        {
            Saveself(false);
        }
    }

    public void OnClick()
    {
        seatList.OpenSeatHistory(index);
    }

    #region IPointerEnterHandler implementation
    /// <summary>
    /// Hover does nothing until both seatList and seatInfo are set, while exit needs only seatList.
    /// </summary>
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        if (seatList == null) return;
        if (seatInfo == null) return;
        seatList.OpenSeatInfo(transform, seatInfo);
    }
    #endregion

    #region IPointerExitHandler implementation
    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        if (seatList == null) return;
        seatList.CloseSeatInfo();
    }
    #endregion
}
