/// <summary>
/// Picks a calendar unit, largest first: YEAR 0, MONTH 1, DAY 2.
/// </summary>
public enum CalendarType
{
	YEAR = 0,
	MONTH = 1,
	DAY = 2,
}
