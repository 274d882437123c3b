/// <summary>
/// The seat list of a game's hall, on the last layer with the hall choice: its SeatList shows the
/// hall's machines page by page and opens a seat's history over them.
/// </summary>
public class SeatListUI : UIBase
{
    public SeatList seatList { get; private set; }

    public SeatListUI() : base(Layer.Last)
    {
    }

    public override void init()
    {
        seatList = UIGameObject.GetComponent<SeatList>();
    }

    /// <summary>
    /// Opens the list on the game and hall of seatListData; isOpen and hall as SeatList.Show takes
    /// them.
    /// </summary>
    public void Show(SeatListData seatListData, bool isOpen, int hall)
    {
        showUI();
        seatList.Show(seatListData, isOpen, hall);
    }

    /// <summary>
    /// A closed list stops taking the seats' updates.
    /// </summary>
    public override void hideUI()
    {
        base.hideUI();
        if (seatList.seatListData != null)
            seatList.seatListData.StopListen();
    }
}
