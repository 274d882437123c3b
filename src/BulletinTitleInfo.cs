/// <summary>
/// One bulletin of the announcement screen: its id, its kind (MainStageUI.Notifytype:
/// Announcement_Event or Announcement_System), its title, when it was posted (server ticks) and its
/// text.
/// </summary>
public class BulletinTitleInfo
{
    public long id;
    public int type;
    public string title;
    public long time;
    public string content;
}
