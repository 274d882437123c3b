/// <summary>
/// Data holder with a single long timestamp field for bulletin update records.
/// </summary>
public class BulletinUpdateLogs  {

	// 公告更新时间记录表
	public long time;
}
