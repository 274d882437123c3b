/// <summary>
/// A row of the local NotifyInfo table: the red-point count of one notify type
/// (MainStageUI.Notifytype) for a user id. The fields are the table's columns, in this order.
/// </summary>
public class NotifyInfo
{
    public string UserID;
    public int Notifytype;
    public int pointnum;

    public NotifyInfo()
    {
    }

    public NotifyInfo(string userID, int notifytype, int pointnum)
    {
        UserID = userID;
        Notifytype = notifytype;
        this.pointnum = pointnum;
    }
}
