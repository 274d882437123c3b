/// <summary>
/// Picks which screen the name frame sits in: create, setting or invite.
/// </summary>
public enum GroupsPlayerNameFrame_Type
{
    //重錄：從群列表才有的選項
    InCreate,

    //設置處修改（房間內點選進入）
    InSetting,

    //邀請玩家加入群（標籤）
    InInvite
}
