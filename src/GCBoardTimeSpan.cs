/// <summary>
/// Board time spans, numbered today 0, week 1 and all time 2.
/// </summary>
public enum GCBoardTimeSpan
{
    TODAY = 0,
	WEEK = 1,
	ALL_TIME = 2
}
