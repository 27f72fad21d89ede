/// <summary>
/// The months of the year in order, January 0 through December 11.
/// </summary>
public enum AndroidMonth
{
    JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}
