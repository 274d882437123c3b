/// <summary>
/// Ranks win sizes from NONE at 0 to EPIC_WIN at 4, one step per tier.
/// </summary>
public enum BigWinType 
{
	NONE = 0,
	BIG_WIN = 1,
	SUPER_WIN = 2,
	MEGA_WIN = 3,
	EPIC_WIN = 4,
}
